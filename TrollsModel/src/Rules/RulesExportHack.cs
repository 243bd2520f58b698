/*
 * Protobuf-serialized container that gathers the rule collections into one object. Most members
 * are generic RuleDictionary instances, one per rule type. Levels uses LevelRuleDictionary, and
 * GameRules and Warchief are single objects. Tutorial, offer and push message rules come from
 * other namespaces and are named in full.
 */
using ProtoBuf;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor = true)]
	public class RulesExportHack
	{
		[ProtoMember(1)] public RuleDictionary<AchievementRule> Achievements;
		[ProtoMember(2)] public RuleDictionary<BuffRule> Buffs;
		[ProtoMember(3)] public RuleDictionary<CampaignRule> Campaigns;
		[ProtoMember(4)] public RuleDictionary<BuildingRule> Buildings;
		[ProtoMember(5)] public RuleDictionary<LaneRule> Lanes;

		/// <summary>
		/// Levels uses its own dictionary type rather than RuleDictionary, yet keeps member number
		/// 6 in sequence.
		/// </summary>
		[ProtoMember(6)] public LevelRuleDictionary Levels;

		[ProtoMember(7)] public RuleDictionary<LevelTemplateRule> LevelTemplates;
		[ProtoMember(8)] public RuleDictionary<ObjectiveRule> Objectives;
		[ProtoMember(9)] public RuleDictionary<PowerCurveRule> PowerCurves;
		[ProtoMember(10)] public RuleDictionary<ResourceRule> Resources;
		[ProtoMember(11)] public RuleDictionary<SpellRule> Spells;
		[ProtoMember(12)] public RuleDictionary<TileMapRule> TileMaps;
		[ProtoMember(13)] public RuleDictionary<UnitRule> Units;
		[ProtoMember(14)] public RuleDictionary<UpgradeRule> Upgrades;
		[ProtoMember(15)] public RuleDictionary<ArmyRule> Armies;
		[ProtoMember(16)] public RuleDictionary<VillageEntityRule> VillageEntities;
		[ProtoMember(17)] public RuleDictionary<TrollsModel.TutorialRules.TutorialRule> Tutorials;
		[ProtoMember(18)] public GameRules GameRules;
		[ProtoMember(19)] public RuleDictionary<TrollsModel.ShopRules.OfferRule> Offers;

		/// <summary>
		/// Member numbers 21 and 29 are unassigned. Changing any existing number would stop stored
		/// data from loading into that member.
		/// </summary>
		[ProtoMember(20)] public RuleDictionary<TimedContentRule> TimedEvents;

		[ProtoMember(22)] public RuleDictionary<LevelBackgroundRule> LevelBackgrounds;
		[ProtoMember(23)] public RuleDictionary<UIRule> UIs;
		[ProtoMember(24)] public RuleDictionary<TrollsModel.Push.PushMessageRule> PushMessages;
		[ProtoMember(25)] public RuleDictionary<StarCalculationRule> StarCalculation;
		[ProtoMember(26)] public WarchiefRules Warchief;
		[ProtoMember(27)] public RuleDictionary<ServerTimerRule> ServerTimers;
		[ProtoMember(28)] public RuleDictionary<NormalEnemyWeightRule> NormalEnemyWeights;
		[ProtoMember(30)] public RuleDictionary<UnlockRule> Unlocks;
		[ProtoMember(31)] public RuleDictionary<ConsumableItemRule> Items;
		[ProtoMember(32)] public RuleDictionary<LootRule> Loot;
		[ProtoMember(33)] public RuleDictionary<ShardLootRule> ShardLoot;
		[ProtoMember(34)] public RuleDictionary<ProceduralPowerCurveRule> ProceduralPowerCurves;
	}
}
