/*
 * One level of a unit, read through protobuf-net: health, speed, regeneration, leech, abilities,
 * AI, triggers, resistances and costs, with optional enemy-side and player-side sections.
 * PostProcess runs the shared PostProcessUtil pass and then hands the ability and AI dictionaries,
 * with this level's Index, to PostProcessDictionaryName.
 */
using System.Collections.Generic;
using System;

using ProtoBuf;

namespace TrollsModel.Rules {
	[ProtoContract(SkipConstructor = true)]
	public class UnitLevelRule : IIndexedRule, IPostProcess, IPlayerEntityRule, ILevelUpgradeRule, INamedRule {
		[ProtoMember(1)]
		public string Name { get; set; }

		[ProtoMember(2)]
		public int Index { get; set; }

		/// <summary>
		/// Enemy and Player stay null when absent from the data, because no constructor runs on
		/// load.
		/// </summary>
		[ProtoMember(3)]
		public EnemyUnitLevelRule Enemy;

		[ProtoMember(4)]
		public PlayerUnitLevelRule Player;

		[ProtoMember(5)]
		public int Health;

		[ProtoMember(6)]
		public float Speed;

		[ProtoMember(7)]
		public float RegenerationDelay;

		[ProtoMember(8)]
		public int RegenerationHealthPerSecond;

		[ProtoMember(10)]
		public int HealthLeech;

		[ProtoMember(11)]
		public float HealthLeechFactor;

		[ProtoMember(12)]
		public Dictionary<string, AbilityRule> Abilities;

		[ProtoMember(13)]
		public float AttackSpeedBonus;

		[ProtoMember(14)]
		public float MoveSpeedBonus;

		[ProtoMember(19)]
		public int ReflectMeleeDamage;

		[ProtoMember(23)]
		public List<string> BuffImmunities;

		[ProtoMember(24)]
		public float Lifetime;

		[ProtoMember(25)]
		public float MinimumHealth;

		[ProtoMember (26)]
		public float LeapHeight;

		[ProtoMember (28)]
		public Dictionary<string, AIRule> AI;

		[ProtoMember (29)]
		public float CriticalChance { get; set; }

		[ProtoMember (30)]
		public int InitialRechargeTime { get;set; }
		[ProtoMember (31)]
		public int RechargeTime { get;set; }
		[ProtoMember (32)]
		public int MojoCost { get;set; }
		/// <summary>
		/// Units have no gem cost: it is fixed at 0 and not serialized, while MojoCost comes from
		/// data; SpellLevelRule has the reverse.
		/// </summary>
		public int GemCost { get {
				return 0;
			}
		}

		[ProtoMember (34)]
		public int Damage { get;set; }

		[ProtoMember (35)]
		public List<LevelUpgradeRule> Upgrades { get;set; }

		[ProtoMember (36)]
		public List<LevelStatRule> Stats { get;set; }

		[ProtoMember (37)]
		public List<TriggerRule> Triggers { get;set; }

		[ProtoMember (38)]
		public DamageTypeResistance[] Resistances { get; set; }

		public void PostProcess() {
			PostProcessUtil.PostProcess(this);
			// These run after the shared pass; either dictionary is null when it was absent from
			// the data.
			PostProcessUtil.PostProcessDictionaryName(Abilities, Index);
			PostProcessUtil.PostProcessDictionaryName(AI, Index);
		}

		public override string ToString() {
			return ToStringUtil.ToString(this);
		}
	}
}
