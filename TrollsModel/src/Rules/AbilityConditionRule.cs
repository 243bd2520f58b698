/*
 * Protobuf-serialized ability condition: a condition type, a Once flag, a float Value and a
 * BuffName. The enum lists the condition kinds, numbered by position from True at 0.
 */
using ProtoBuf;

namespace TrollsModel.Rules
{
    [ProtoContract(SkipConstructor = true)]
    public class AbilityConditionRule
    {
        [ProtoMember(1)] public AbilityConditionType Type;
        [ProtoMember(2)] public bool Once;
        [ProtoMember(3)] public float Value;
        [ProtoMember(4)] public string BuffName;
    }

    public enum AbilityConditionType
    {
        True,
        False,
        HealthPercentBelow,
        Buffed,
        NotBuffed,
    }
}
