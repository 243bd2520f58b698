/*
 * Enemy-side values a UnitLevelRule can carry: cost, a lane range from MinLane to MaxLane, and a
 * mojo reward.
 */
using ProtoBuf;

namespace TrollsModel.Rules {
	[ProtoContract(SkipConstructor = true)]
	public class EnemyUnitLevelRule {
		[ProtoMember(1)]
		public int Cost;

		[ProtoMember(2)]
		public int MinLane { get; set; }

		[ProtoMember(3)]
		public int MaxLane { get; set; }

		[ProtoMember(4)]
		public int MojoReward { get; set; }
	}
}
