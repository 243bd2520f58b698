/*
 * Protobuf-serialized holder for the single animation name an ability plays.
 */
using ProtoBuf;

namespace TrollsModel.Rules
{
    [ProtoContract(SkipConstructor = true)]
    public class AbilityParametersPlayAnimationRule
    {
        [ProtoMember(1)]
        public string Animation { get; set; }
    }
}
