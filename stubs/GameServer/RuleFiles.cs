// Stand-in for the game server's rules: the server reads the same rule files the game loads
// (Resources/Rules/<Name>.bytes, protobuf through TrollsSerializer) for what a request doesn't carry.
using System.Collections.Generic;
using System.IO;
using TrollsModel.Rules;

namespace GameServer
{
    public class RuleFiles
    {
        public RuleFiles(string folder)
        {
            Settings = Load<GameRules>(folder, "GameRules").Settings;
            Upgrades = Load<RuleDictionary<UpgradeRule>>(folder, "UpgradeRules");
            Buildings = Load<RuleDictionary<BuildingRule>>(folder, "BuildingRules");
            Unlocks = Load<RuleDictionary<UnlockRule>>(folder, "UnlockRules");
            ConsumableItems = Load<RuleDictionary<ConsumableItemRule>>(folder, "ConsumableItemRules");
            Achievements = Load<RuleDictionary<AchievementRule>>(folder, "AchievementRules");
            Warchief = Load<WarchiefRules>(folder, "WarchiefRules");
            ServerTimers = Load<RuleDictionary<ServerTimerRule>>(folder, "ServerTimerRules");
            Loot = Load<RuleDictionary<LootRule>>(folder, "LootRules");
            ShardLoot = Load<RuleDictionary<ShardLootRule>>(folder, "ShardWeightRules");
            Levels = Load<LevelRuleDictionary>(folder, "LevelRules");
            LevelTemplates = Load<RuleDictionary<LevelTemplateRule>>(folder, "LevelTemplateRules");
            LevelCosts = Load<RuleDictionary<LevelCostRule>>(folder, "LevelCostRules");
            TimedContent = Load<RuleDictionary<TimedContentRule>>(folder, "TimedContentRules");
        }

        public SettingsRule Settings { get; private set; }
        public RuleDictionary<UpgradeRule> Upgrades { get; private set; }
        public RuleDictionary<BuildingRule> Buildings { get; private set; }
        public RuleDictionary<UnlockRule> Unlocks { get; private set; }
        public RuleDictionary<ConsumableItemRule> ConsumableItems { get; private set; }
        public RuleDictionary<AchievementRule> Achievements { get; private set; }
        public WarchiefRules Warchief { get; private set; }
        public RuleDictionary<ServerTimerRule> ServerTimers { get; private set; }
        public RuleDictionary<LootRule> Loot { get; private set; }
        public RuleDictionary<ShardLootRule> ShardLoot { get; private set; }
        public LevelRuleDictionary Levels { get; private set; }
        public RuleDictionary<LevelTemplateRule> LevelTemplates { get; private set; }
        public RuleDictionary<LevelCostRule> LevelCosts { get; private set; }
        public RuleDictionary<TimedContentRule> TimedContent { get; private set; }

        /// <summary>
        /// A missing file gives an empty set, as in the game.
        /// </summary>
        private static T Load<T>(string folder, string name) where T : class, IRule, new()
        {
            var rule = new T();
            var path = Path.Combine(folder, name + ".bytes");
            if (File.Exists(path))
            {
                using (var stream = File.OpenRead(path))
                {
                    Protobufs.Serializer.Deserialize(stream, rule, typeof(T));
                }
            }
            rule.PostProcessRules();
            return rule;
        }

        public UpgradeRule Upgrade(UpgradeId id)
        {
            UpgradeRule rule;
            return Upgrades.TryGetValue(id.ToString(), out rule) ? rule : null;
        }

        /// <summary>
        /// The level rule of a building upgrade at a level; levels past the table reuse the last.
        /// </summary>
        public BuildingLevelRule BuildingLevel(UpgradeRule upgrade, int level)
        {
            BuildingRule building;
            if (upgrade == null || level <= 0 || upgrade.Type != UpgradeType.Building || upgrade.UpgradedEntityName == null
                || !Buildings.TryGetValue(upgrade.UpgradedEntityName, out building) || building.Levels == null || building.Levels.Count == 0)
            {
                return null;
            }
            return building.Levels[System.Math.Min(level, building.Levels.Count) - 1];
        }

        public int Experience(ExperienceEventType type)
        {
            int amount;
            return Settings != null && Settings.Experience != null && Settings.Experience.TryGetValue(type, out amount) ? amount : 0;
        }

        public List<LeagueTierRule> Tiers
        {
            get { return Settings != null && Settings.League != null && Settings.League.Tiers != null ? Settings.League.Tiers : new List<LeagueTierRule>(); }
        }
    }
}
