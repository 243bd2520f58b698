/*
 * Protobuf-serialized per-level unit settings: an active ability name, an unsellable flag, and
 * mojo and gold rates per second.
 */
using ProtoBuf;

namespace TrollsModel.Rules
{
    [ProtoContract(SkipConstructor = true)]
    public class PlayerUnitLevelRule
    {
        [ProtoMember(1)] public string ActiveAbility;
        [ProtoMember(5)] public bool Unsellable;
        [ProtoMember(6)] public float MojoPerSecond;
        [ProtoMember(7)] public float GoldPerSecond;
    }
}
