/*
 * Protobuf rule types that are read together as one bundle. ServerRules collects named rule
 * dictionaries and lists for asset bundles, campaigns, buildings, levels, upgrades, timers,
 * consumable items, achievements, loot and the warchief level table. The other classes are the
 * entries those collections hold, plus unit visuals such as death effects and damage textures,
 * unlock entries, and BudgetSelectionGroupRule, a recursive tree of selection nodes.
 * WarchiefRules.PostProcessRules overwrites the number of each level entry with its 1-based
 * position.
 */
using System.Collections.Generic;
using ProtoBuf;
using TrollsModel.Push;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor=true)]
	public class AssetBundleRule : INamedRule
	{
		[ProtoMember(1)]
		public string Name { get; set; }

		[ProtoMember(4)]
		public string[] AssetBundles { get; set; }

		[ProtoMember(5)]
		public string ClientVersion { get; set; }
	}
	
	[ProtoContract(SkipConstructor=true)]
	public class ServerRules
	{
		/// <summary>
		/// Tag numbers identify each field in the serialized message, so reusing or renumbering one
		/// breaks reading data written earlier.
		/// </summary>
		[ProtoMember(1)] public RuleDictionary<AssetBundleRule> AssetBundles;
		[ProtoMember(2)] public RuleDictionary<CampaignRule> Campaigns;
		[ProtoMember(3)] public RuleDictionary<BuildingRule> Buildings;
		[ProtoMember(4)] public LevelRuleDictionary Levels;
		[ProtoMember(5)] public RuleDictionary<LevelTemplateRule> LevelTemplates;
		[ProtoMember(6)] public RuleDictionary<ResourceRule> Resources;
		[ProtoMember(7)] public RuleDictionary<UpgradeRule> Upgrades;
		[ProtoMember(8)] public SettingsRule Settings;
		[ProtoMember(10)] public RuleDictionary<TimedContentRule> TimedEvents;
		[ProtoMember(11)] public List<int> FreeLevel1Speedup;
		[ProtoMember(12)] public RuleDictionary<LevelCostRule> LevelCosts;
		[ProtoMember(13)] public RuleDictionary<ServerStageRule> ServerStages;
		[ProtoMember(16)] public WarchiefRules Warchief;
		[ProtoMember(17)] public RuleDictionary<ServerTimerRule> ServerTimers;
		[ProtoMember(18)] public Dictionary<string, int> UnlockDbIds;
		[ProtoMember(19)] public RuleDictionary<ConsumableItemRule> ConsumableItems;
		[ProtoMember(21)] public RuleDictionary<AchievementRule> Achievements;
		[ProtoMember(22)] public RuleDictionary<LootRule> Loot;
		[ProtoMember(23)] public RuleDictionary<ShardLootRule> ShardLoot;
		[ProtoMember(24)] public List<ServerAddExperienceItemRule> AddExperienceItems { get; set; }
		[ProtoMember(25)] public List<TimedContentRule> TimedContent { get; set; }
	}

	[ProtoContract(SkipConstructor=true)]
	public class ServerTimerRule : INamedRule
	{
		[ProtoMember(1)]
		public string Name { get; set; }
		
		[ProtoMember(2)]
		public ServerTimerType Type;
		
		[ProtoMember(3)]
		public int Tickets;
		
		[ProtoMember(4)]
		public int Cooldown;
		
		[ProtoMember(5)]
		public string ResourceType;
		
		[ProtoMember(6)]
		public CurrencyAmounts TicketCosts;
		
		[ProtoMember(8)]
		public int MaxAds;
	}
	
	[ProtoContract(SkipConstructor=true)]
	public class UIRule : INamedRule
	{
		[ProtoMember(1)] public string Name { get; set; }
		[ProtoMember(2)] public List<SceneRule> Scenes { get; set; }
	}

	[ProtoContract(SkipConstructor = true)]
	public class UnitDeathRule
	{
		[ProtoMember(1)] public Death Death { get; set; }
		
		[ProtoMember(2)] public string Animation { get; set; }

		[ProtoMember(3)] public List<string> HideRenderers { get; set; }
		
		[ProtoMember(4)] public DeathFxVisualRule[] Fx { get; set; }

		[ProtoMember(5)] public float[] Color;
		
		[ProtoMember(6)] public float Decolor;
		
		[ProtoMember(7)] public float Overbright;
		
		[ProtoMember(8)] public bool FadeWaitForClip;

		[ProtoMember(9)] public float FadeDelay;

		/// <summary>
		/// Field initializers such as this 0.1 run only for instances made with new. With
		/// SkipConstructor, a deserialized instance starts from zero values, so it keeps 0.1 only
		/// when the data carries it.
		/// </summary>
		[ProtoMember(10)] public float FadeDuration = 0.1f;
	}
	
	[ProtoContract(SkipConstructor = true)]
	public class UnitTexture
	{
		[ProtoMember(1)] public float Health { get; set; }
		
		[ProtoMember(2)] public string Tag { get; set; }
		
		[ProtoMember(3)] public float XOffset { get; set; }
		
		[ProtoMember(4)] public float YOffset { get; set; }
		
		[ProtoMember(5)] public float XScale { get; set; }
		
		[ProtoMember(6)] public float YScale { get; set; }

		/// <summary>
		/// These are shared static instances with public setters, so changing a property on one
		/// changes it for every user. The three differ only in Health (0.666, 0.333, 0) and in
		/// their X or Y offset.
		/// </summary>
		public static readonly UnitTexture DefaultNormal = new UnitTexture()
		{
			Health = 0.666f,
			Tag = "Head",
			XOffset = 0f,
			YOffset = 0f,
			XScale = 1f,
			YScale = 1f
		};

		public static readonly UnitTexture DefaultDamaged = new UnitTexture()
		{
			Health = 0.333f,
			Tag = "Head",
			XOffset = 0.5f,
			YOffset = 0f,
			XScale = 1f,
			YScale = 1f
		};

		public static readonly UnitTexture DefaultDeath = new UnitTexture()
		{
			Health = 0f,
			Tag = "Head",
			XOffset = 0f,
			YOffset = -0.5f,
			XScale = 1f,
			YScale = 1f
		};
	}
	
	[ProtoContract]
	public class UnlockRule : INamedRule
	{
		[ProtoMember(1)]
		public string Name { get; set; }
		[ProtoMember(2)]
		public UnlockType Type { get; set; }
		[ProtoMember(3)]
		public string Sprite { get; set; }
		[ProtoMember(4)] 
		public int DbId { get; set; }

		/// <summary>
		/// This enum is nested, so other code refers to it as UnlockRule.UnlockType.
		/// </summary>
		public enum UnlockType
		{
			WarchiefBanner,
			WarchiefBorder,
			WarchiefIcon
		}
	}
	
	[ProtoContract(SkipConstructor = true)]
	public class ConsumableItemRule : INamedRule
	{
		[ProtoMember(1)] 
		public int DbId { get; set; }
		
		[ProtoMember(2)]
		public string Name { get; set; }
		
		[ProtoMember(3)]
		public ConsumableItemType Type { get; set; }
		
		[ProtoMember(4)]
		public int ExperienceAmount { get; set; }
	}
	
	[ProtoContract(SkipConstructor = true)]
	public class ServerAddExperienceItemRule
	{
		[ProtoMember(1)]
		public int ConsumableItemId { get; set; }
		
		[ProtoMember(2)]
		public int ExperienceAmount { get; set; }
	}

	[ProtoContract(SkipConstructor = true)]
	public class WarchiefLevelRule
	{
		[ProtoMember(1)]
		public int Level;

		[ProtoMember(2)]
		public int RequiredExperience;
	}

	[ProtoContract(SkipConstructor = true)]
	public class WarchiefRules : IRule
	{
		[ProtoMember(1)]
		public WarchiefLevelRule[] Levels;

		/// <summary>
		/// A null Levels gives 0; otherwise this is the entry count, so three entries give MaxLevel
		/// 3.
		/// </summary>
		public int MaxLevel
		{
			get { return Levels == null ? 0 : Levels.Length; }
		}

		/// <summary>
		/// Each Level is set to its array position plus one, so three entries become levels 1, 2
		/// and 3 whatever the data held. Level is reliable only after this runs, and a null Levels
		/// leaves nothing to do.
		/// </summary>
		public void PostProcessRules()
		{
			if (Levels != null)
			{
				for (int i = 0; i < Levels.Length; ++i)
				{
					Levels[i].Level = i + 1;
				}
			}
		}
	}

	[ProtoContract(SkipConstructor = true)]
	public class BudgetSelectionGroupRule
	{
		/// <summary>
		/// Each node can hold three child lists of the same type, which can nest to any depth.
		/// Select is the node's own string value.
		/// </summary>
		[ProtoMember(1)]
		public List<BudgetSelectionGroupRule> Single;

		[ProtoMember(2)]
		public List<BudgetSelectionGroupRule> Multiple;

		[ProtoMember(3)]
		public string Select;

		/// <summary>
		/// These defaults of 1 and 0 apply to instances made with new. Because of SkipConstructor,
		/// a deserialized node gets them only if the data carries them.
		/// </summary>
		[ProtoMember(4)]
		public float ChanceWeight = 1f;

		[ProtoMember(5)]
		public float Chance = 1f;

		[ProtoMember(6)]
		public float BudgetWeight = 1f;

		[ProtoMember(7)]
		public float RandomChildBudgetWeight = 0f;

		/// <summary>
		/// ProtoIgnore keeps these computed properties out of serialization.
		/// </summary>
		[ProtoIgnore]
		public bool HasSelection { get { return Select != null; } }

		/// <summary>
		/// This is true when any of Single, Multiple or Unique is non-null and non-empty; three
		/// empty lists count as no children.
		/// </summary>
		[ProtoIgnore]
		public bool HasChildNodes { get { return  (Single != null && Single.Count > 0) || (Multiple != null && Multiple.Count > 0) || (Unique != null && Unique.Count > 0); } }

		[ProtoMember(8)]
		public List<BudgetSelectionGroupRule> Unique;

		[ProtoMember(9)]
		public int UniqueCount = 1;
	}

	[ProtoContract(SkipConstructor = true), System.Serializable]
	public class Keypoint
	{
		[ProtoMember(1)]
		public float Key;

		[ProtoMember(2)]
		public float Value;

		/// <summary>
		/// Example: Key 0.5 and Value 2 give "[0.5, 2]", with the numbers in the current culture's
		/// format.
		/// </summary>
		public override string ToString()
		{
			return "[" + Key + ", " + Value + "]";
		}
	}
}
