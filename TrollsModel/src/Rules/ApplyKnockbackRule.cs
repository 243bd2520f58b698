/*
 * Data record for a timed, targeted knockback effect that may fire only some of the time, loaded
 * through protobuf-net without running a constructor.
 */
using System.Text;

using ProtoBuf;

namespace TrollsModel.Rules {
	[ProtoContract(SkipConstructor = true)]
	public class ApplyKnockbackRule : IChanceRule, ITargetingRule, ITimedRule, ITypedRule {
		#region ITypedRule implementation

		public RuleType Type {
			get {
				return RuleType.ApplyKnockback;
			}
		}

		#endregion

		[ProtoMember(1)]
		public bool Enabled;

		[ProtoMember(2)]
		public TargetingRule Targeting { get; set; }

		[ProtoMember(3)]
		public float Distance;

		[ProtoMember(4)]
		public float Chance { get; set; }

		[ProtoMember(5)]
		public float Height;

		[ProtoMember(6)]
		public float Duration;

		[ProtoMember(7)]
		public float Delay { get; set; }

		public override string ToString() {
			StringBuilder sb = new StringBuilder();
			sb.Append("Knockback_").Append(Distance).Append("_").Append(Duration);
			// The chance suffix appears only when Chance is below 1: Distance 3, Duration 0.5,
			// Chance 0.25 prints Knockback_3_0.5(25%), while Chance 1 prints no suffix.
			if (Chance < 1) {
				sb.Append("(").Append(Chance * 100).Append("%)");
			}
			return sb.ToString();
		}
	}
}
