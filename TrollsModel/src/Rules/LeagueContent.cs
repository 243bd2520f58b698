/*
 * Protobuf rules for a league mode. LeagueSettingsRule holds the tier list, a difficulty variance
 * and the progress conditions that unlock the league. Each LeagueTierRule carries the tier's
 * difficulty, viking level and stars, its reward and cost lists, and its promote and demote
 * counts. LevelStatRule is a named stat with an old and a current value, from which it derives a
 * localization key, the change between the two and whether that change is shown.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor=true)]
	public class LeagueSettingsRule
	{
		[ProtoMember(2)] public List<LeagueTierRule> Tiers;

		[ProtoMember(3)] public float DifficultyVariance;
		
		[ProtoMember(4)]
		public List<GameProgressConditionRule> LeagueUnlockConditions { get; set; }
	}
	
	[ProtoContract(SkipConstructor=true)]
	public class LeagueTierRule
	{
		private string nameLocalizationKey;
		
		[ProtoMember(1)]
		public int Tier { get; set; }
		
		[ProtoMember(2)]
		public int Difficulty { get; set; }
		
		[ProtoMember(3)]
		public int VikingLevel { get; set; }
		
		[ProtoMember(4)]
		public int VikingStars { get; set; }
		
		[ProtoMember(5)]
		public List<int> DifficultyIncreases { get; set; }
		
		[ProtoMember(6)]
		public List<int> GemRewards { get; set; }

		[ProtoMember(7)] public int PromoteCount { get; set; }

		[ProtoMember(8)] public int DemoteCount { get; set; }

		[ProtoMember(9)] public List<int> TicketGemCosts { get; set; }

		[ProtoMember(10)] public int DailyGemReward { get; set; }
	}

	[ProtoContract(SkipConstructor = true)]
	public class LevelStatRule : INamedRule, ILocalizedName, IIconName
	{
		private string nameLocalizationKey;

		[ProtoMember(1)]
		public string Name { get; set; }

		/// <summary>
		/// The key is built once and cached: Name "damage" gives "STAT_DAMAGE_NAME". A null Name
		/// throws.
		/// </summary>
		public string NameLocalizationKey
		{
			get
			{
				if (String.IsNullOrEmpty(nameLocalizationKey))
				{
					nameLocalizationKey = "STAT_" + Name.ToUpperInvariant() + "_NAME";
				}
				return nameLocalizationKey;
			}
		}
		
		[ProtoMember(3)]
		public string IconName { get; set; }
		
		[ProtoMember(6)]
		public float OldValue { get; set; }

		[ProtoMember(7)]
		public float Value { get; set; }
		
		[ProtoMember(8)]
		public string TextValue { get; set; }

		public bool HasTextValue()
		{
			return !String.IsNullOrEmpty(TextValue);
		}
		
		public float Delta
		{
			get { return Value - OldValue; }
		}
		
		/// <summary>
		/// This is true only when all three values are positive. OldValue 10 and Value 12 give
		/// Delta 2 and true; an OldValue of 0 or a drop gives false.
		/// </summary>
		public bool ShowDelta
		{
			get
			{
				return Value > 0f && Delta > 0f && OldValue > 0f;
			}
		}
	}
}
