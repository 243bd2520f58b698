/*
 * Protobuf-serialized app request record: a request type plus a player id, a Facebook id and a
 * Facebook name.
 */
using ProtoBuf;

namespace TrollsModel
{
	[ProtoContract(SkipConstructor = true)]
	public class AppRequestData
	{
		public enum AppRequestType
		{
			Unknown,
			Invite
		}

		[ProtoMember(1)]
		public AppRequestType Type;

		[ProtoMember(2)]
		public string PlayerId;

		[ProtoMember(3)]
		public string FacebookId;

		[ProtoMember(4)]
		public string FacebookName;
	}
}
