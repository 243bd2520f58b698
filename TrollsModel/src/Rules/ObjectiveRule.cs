/*
 * Named objective with a type, column and duration, read from protobuf-net data.
 */
using ProtoBuf;

namespace TrollsModel.Rules {
	[ProtoContract(SkipConstructor = true)]
	public class ObjectiveRule : INamedRule {
		
		[ProtoMember(1)]
		public string Name { get; set; }

		[ProtoMember(2)]
		public ObjectiveType Type { get; set; }

		[ProtoMember(3)]
		public int Column { get; set; }

		[ProtoMember(4)]
		public int Duration { get; set; }

		/// <summary>
		/// The summary leaves out Duration, so two objectives differing only there print alike.
		/// </summary>
		public override string ToString() {
			return "{Name=" + Name + ", Type=" + Type + ", Column=" + Column + "}";
		}
	}
}
