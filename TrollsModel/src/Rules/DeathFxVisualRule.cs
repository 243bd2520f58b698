/*
 * Protobuf record of a visual name, the attachment point used for it, and a delay.
 */
using ProtoBuf;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor = true)]
	public class DeathFxVisualRule
	{
		[ProtoMember(1)]
		public string Visual;

		[ProtoMember(2)]
		public AttachmentPoint AttachmentPoint { get; set; }

		[ProtoMember(3)]
		public float Delay;
	}
}
