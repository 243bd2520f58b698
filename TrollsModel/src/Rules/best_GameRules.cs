/*
 * Root rules object holding the settings, plus battle tuning values: resurrection factor, generic
 * ability tags, viking warning distance, the stage after which selling opens, mojo per tick, sell
 * factors and per-star damage and health multipliers.
 */
using System.Collections.Generic;

using ProtoBuf;

namespace TrollsModel.Rules {
	[ProtoContract(SkipConstructor = true)]
	public class GameRules : IRule {
		[ProtoMember(17)]
		public SettingsRule Settings;

		/// <summary>
		/// Virtual with an empty body, so GameRules itself adds no post-processing step.
		/// </summary>
		public virtual void PostProcessRules() {
		}
	}

	[ProtoContract(SkipConstructor = true)]
	public class BattleRule {
		[ProtoMember(1)]
		public float ResurrectionFactor; 
		[ProtoMember(2)]
		public List<string> GenericAbilityTags;
		[ProtoMember(3)]
		public float VikingWarningDistance;
		[ProtoMember(4)]
		public string SellAvailableAfterStage;
		
		[ProtoMember(5)]
		public int MojoPerTick {
			get; set;
		}

		[ProtoMember(6)]
		public float MojoSellFactor {
			get; set;
		}

		[ProtoMember(7)]
		public float CooldownSellFactor {
			get; set;
		}

		[ProtoMember(8)]
		public List<float> StarDamageMultipliers {
			get; set;
		}

		[ProtoMember(9)]
		public List<float> StarHealthMultipliers {
			get; set;
		}
	}
}
