/*
 * Protobuf-serialized tutorial settings holding an integer global guide delay.
 */
using ProtoBuf;

namespace TrollsModel.Rules
{
    [ProtoContract(SkipConstructor = true)]
    public class SettingsTutorialRule
    {
        [ProtoMember(1)] public int GlobalGuideDelay;
    }
}
