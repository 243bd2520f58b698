/*
 * Named projectile definition: motion (speed, maximum speed, acceleration, range, return), charges
 * and bounces, targeting and retargeting, effect lists including bounce effects, and whether it
 * can be reflected; ApplySpawnRule prints it through ToString.
 */
using System.Text;
using System.Collections.Generic;

using ProtoBuf;

namespace TrollsModel.Rules {
	[ProtoContract(SkipConstructor = true)]
	public class ProjectileRule : INamedRule, ITargetingRule {
		[ProtoMember(8)]
		public int Charges;

		[ProtoMember(9)]
		public int Bounces;

		[ProtoMember(1)]
		public string Name { get; set; }

		[ProtoMember(2)]
		public ProjectileType Type { get; set; }

		[ProtoMember(3)]
		public float Speed { get; set; }

		[ProtoMember(4)]
		public bool Return { get; set; }

		[ProtoMember(5)]
		public float Range { get; set; }

		[ProtoMember(6)]
		public List<ApplyEffectRule> Effects { get; set; }

		[ProtoMember(7)]
		public TargetingRule Targeting { get; set; }

		[ProtoMember(10)]
		public TargetingRule Retargeting { get; set; }

		[ProtoMember(11)]
		public List<ApplyEffectRule> OnBounce { get; set; }

		[ProtoMember(12)]
		public bool CanReflect { get; set; }

		[ProtoMember(13)]
		public float MaxSpeed { get; set; }

		[ProtoMember(14)]
		public float Acceleration { get; set; }

		public override string ToString() {
			StringBuilder sb = new StringBuilder();
			sb.Append(Type);
			// The prefix is the projectile type plus _OnBounce whenever a bounce list exists, even
			// an empty one; it is passed to ToStringUtil along with the rule.
			if (OnBounce != null) {
				sb.Append("_").Append("OnBounce");
			}
			return ToStringUtil.ToString(this, sb.ToString());
		}
	}
}
