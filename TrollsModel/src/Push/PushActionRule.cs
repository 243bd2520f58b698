/*
 * Protobuf-serialized record that pairs an action id with an upgrade type, a currency and a server
 * timer string.
 */
using TrollsModel.Rules;

namespace TrollsModel.Push
{
	[ProtoBuf.ProtoContract]
	public class PushActionRule
	{
		[ProtoBuf.ProtoMember(1)]
		public ActionId Id { get; set; }

		[ProtoBuf.ProtoMember(2)]
		public UpgradeType UpgradeType { get; set; }

		[ProtoBuf.ProtoMember(3)]
		public Currency Currency { get; set; }

		[ProtoBuf.ProtoMember(4)]
		public string ServerTimer { get; set; }
	}
}
