/*
 * Named viking spawn with offset ranges, fractional along X and whole along Y; ToString returns
 * just Name, which ApplySpawnRule appends to its label.
 */
using ProtoBuf;

namespace TrollsModel.Rules {
	[ProtoContract(SkipConstructor = true)]
	public class SpawnVikingRule : INamedRule {
		[ProtoMember(1)]
		public string Name { get; set; }

		[ProtoMember(2)]
		public float MinXOffset { get; set; }

		[ProtoMember(3)]
		public float MaxXOffset { get; set; }

		[ProtoMember(4)]
		public int MinYOffset { get; set; }

		[ProtoMember(5)]
		public int MaxYOffset { get; set; }

		public override string ToString() {
			return Name;
		}
	}
}
