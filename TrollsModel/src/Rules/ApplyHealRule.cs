/*
 * Data record for a timed, targeted heal effect, read through protobuf-net; ToString labels it by
 * amount, so Heal 50 prints as Heal_50.
 */
using System;

using ProtoBuf;

namespace TrollsModel.Rules {
	[ProtoContract(SkipConstructor = true)]
	public class ApplyHealRule : ITargetingRule, ITimedRule, ITypedRule {
		#region ITypedRule implementation

		public RuleType Type {
			get {
				return RuleType.ApplyHeal;
			}
		}

		#endregion

		[ProtoMember(1)]
		public bool Enabled;

		[ProtoMember(2)]
		public TargetingRule Targeting { get; set; }

		[ProtoMember(3)]
		public int Heal { get; set; }

		[ProtoMember(4)]
		public float Delay { get; set; }

		public override string ToString() {
			return "Heal_" + Heal;
		}
	}
}
