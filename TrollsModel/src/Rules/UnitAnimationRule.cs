/*
 * Named set of animation names for a unit: idle, ready idle, spawn, death, and a list for
 * previews, read through protobuf-net with ToString from ToStringUtil.
 */
using System.Collections.Generic;

using ProtoBuf;

namespace TrollsModel.Rules {
	[ProtoContract(SkipConstructor = true)]
	public class UnitAnimationRule : INamedRule {
		[ProtoMember(1)]
		public string Name { get; set; }

		[ProtoMember(2)]
		public string Idle { get; set; }

		[ProtoMember(3)]
		public string Death { get; set; }

		[ProtoMember(4)]
		public List<string> PreviewAnimations { get; set; }

		[ProtoMember(6)]
		public string ReadyIdle { get; set; }

		[ProtoMember(7)]
		public string Spawn { get; set; }

		public override string ToString() {
			return ToStringUtil.ToString(this);
		}
	}
}
