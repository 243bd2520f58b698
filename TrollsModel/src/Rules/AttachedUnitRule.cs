/*
 * Protobuf record naming a unit and the attachment point it uses.
 */
using ProtoBuf;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor = true)]
	public class AttachedUnitRule
	{
		[ProtoMember(1)]
		public string Unit { get; set; }

		[ProtoMember(2)]
		public AttachmentPoint AttachmentPoint { get; set; }
	}
}
