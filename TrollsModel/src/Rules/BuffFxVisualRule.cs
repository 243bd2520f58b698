/*
 * Protobuf-serialized pairing of a visual name with the attachment point where it is placed.
 */
using ProtoBuf;

namespace TrollsModel.Rules
{
    [ProtoContract(SkipConstructor = true)]
    public class BuffFxVisualRule
    {
        [ProtoMember(1)]
        public string Visual;

        [ProtoMember(2)]
        public AttachmentPoint AttachmentPoint { get; set; }
    }
}
