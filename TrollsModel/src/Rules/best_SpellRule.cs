/*
 * Spell definitions read through protobuf-net: SpellRule names a spell and holds its per-level
 * SpellLevelRule list, with prefab, icons, categories and a lazily built localization key. Each
 * level carries effects, targeting, recharge times, gem cost, damage, stats and upgrades, and
 * MaxDuration estimates how long its effects run.
 */
using System.Collections.Generic;

using ProtoBuf;

namespace TrollsModel.Rules {
	[ProtoContract(SkipConstructor = true)]
	public class SpellLevelRule : ITargetingRule, IIndexedRule, IPlayerEntityRule, IPostProcess, ILevelUpgradeRule, INamedRule {
		[ProtoMember(1)]
		public string Name { get; set; }

		[ProtoMember(2)]
		public int Index { get; set; }

		[ProtoMember(6)]
		public List<ApplyEffectRule> Effects;

		[ProtoMember(7)]
		public TargetingRule Targeting { get; set; }

		[ProtoMember(8)]
		public int InitialRechargeTime { get; set; }

		[ProtoMember(9)]
		public int RechargeTime { get; set; }

		[ProtoMember(10)]
		public int GemCost { get; set; }

		/// <summary>
		/// Spells have no mojo cost: it is fixed at 0 and not serialized, the reverse of
		/// UnitLevelRule.
		/// </summary>
		public int MojoCost {
			get {
				return 0;
			}
		}

		[ProtoMember(14)]
		public int Damage { get; set; }

		[ProtoMember(15)]
		public List<LevelStatRule> Stats { get; set; }

		[ProtoMember(16)]
		public List<LevelUpgradeRule> Upgrades { get; set; }

		public float MaxDuration {
			get {
				if (Effects == null) return 0;
				float maxD = 0;
				// Only effects with a Duration count; each contributes InitialDelay + TickDuration
				// * Ticks plus its largest attack Delay, e.g. 0.5 + 1 * 3 + 0.7 = 4.2. No effects,
				// or none with a Duration, gives 0.
				foreach (var effect in Effects) {
					var d = effect.Duration;
					if (effect.Duration != null) {
						float delay = 0;
						if (effect.Attacks != null) {
							foreach (var attack in effect.Attacks) {
								delay = System.Math.Max(delay, attack.Delay);
							}
						}
						var atMax = d.InitialDelay + d.TickDuration * d.Ticks + delay;
						maxD = System.Math.Max(atMax, maxD);
					}
				}
				return maxD;
			}
		}

		public void PostProcess() {
			PostProcessUtil.PostProcess(this);
		}

		public override string ToString() {
			return ToStringUtil.ToString(this);
		}
	}

	[ProtoContract(SkipConstructor = true)]
	public class SpellRule : INamedRule, IIconName, ILocalizedName, IOfferIconName, ISortOrder, IPostProcess, IContainsLevels<SpellLevelRule>, ISelectable {

		[ProtoMember(1)]
		public string Name { get; set; }

		[ProtoMember(2)]
		public List<SpellLevelRule> Levels { get; set; }

		[ProtoMember(3)]
		public int SortOrder { get; set; }
	
		[ProtoMember(4)]
		public string Prefab;

		[ProtoMember(6)]
		public string IconName { get; set; }

		[ProtoMember(7)]
		public bool Selectable { get; set; }

		[ProtoMember(8)]
		public string OfferIconName { get; set; }

		[ProtoMember(9)]
		public List<string> Categories { get; set; }

		public void PostProcess() {
			// The spell is passed as both arguments to the generic pass over its levels, as
			// BuildingRule does.
			PostProcessUtil.PostProcess<SpellLevelRule>(this, this);
		}

		public override string ToString() {
			return ToStringUtil.ToString(this);
		}

		public string NameLocalizationKey {
			get {
				// Cached on first read: Name Fireball yields SPELL_FIREBALL_NAME; a null Name
				// throws.
				if (string.IsNullOrEmpty(nameLocalizationKey)) {
					nameLocalizationKey = "SPELL_" + Name.ToUpperInvariant() + "_NAME";
				}
				return nameLocalizationKey;
			}
		}

		private string nameLocalizationKey;
	}
}
