/*
 * Provides static lookups from upgrades to building rules and their per-level rules, currency
 * totals over mine buildings, and village navigation helpers. Most lookups end in
 * LevelRule(BuildingRule, int), which turns a 1-based upgrade level into an index into the
 * building's Levels list. The navigation helpers load the village scene first and do their work in
 * its completion callback.
 */
using System.Collections.Generic;
using System.Linq;
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;

namespace Brimedor
{
    public class BuildingService : AbstractEntityService<BuildingService, BuildingRule>
    {
        public static string GetIconName(UpgradeRule rule)
        {
            return string.Empty;
        }

        public static string GetOfferIconName(UpgradeRule rule)
        {
            return "OfferIcon_building";
        }

        /// <summary>
        /// Looks up the player's upgrade and the building rule by the same name, then hands both to
        /// the clamping overload, which logs and returns null if either is missing.
        /// </summary>
        private static BuildingLevelRule GetCurrentBuildingLevelRule(string buildingName)
        {
            var upgrade = Upgrades.Instance.Upgrade(buildingName);
            var building = Rules.Buildings.TryGetValue(buildingName);
            return GetCurrentBuildingLevelRule(building, upgrade);
        }

        public static int TotalCurrencyCapacity(Currency currency)
        {
            // Sums the capacity of each mine's current level rule. With no mines of this currency
            // the sum is 0.
            var total = GetMines(currency).Sum(mine => LevelRule(mine).CurrencyCapacity);
            return total;
        }

        public static int TotalHarvestableCurrency(Currency currency)
        {
            // Adds up what each mine currently holds, not its capacity.
            var total = GetMines(currency).Sum(mine => mine.CurrencyAmount);
            return total;
        }

        /// <summary>
        /// Picks the mine that fills soonest. The strict comparison keeps the first mine on ties.
        /// Starting from MaxValue means a mine that never fills is never chosen. The result is
        /// false, with upgrade left null, when no mine has a finite fill time.
        /// </summary>
        public static bool FindNextBuildingToFill(Currency currency, out Upgrade upgrade, out System.DateTime filledTime)
        {
            upgrade     = null;
            filledTime  = System.DateTime.MaxValue;
            var   mines   = GetMines(currency);

            foreach (var mine in mines)
            {
                var time = CurrencyFilledUtcTime(mine);
                if (time >= filledTime) { continue; }

                filledTime = time;
                upgrade    = mine;
            }

            return filledTime < System.DateTime.MaxValue;
        }


        /// <summary>
        /// This is a deferred query: each enumeration re-reads CurrentUpgrades and asks Harvest
        /// again.
        /// </summary>
        static IEnumerable<Upgrade> GetMines(Currency currency)
        {
            return Upgrades.CurrentUpgrades.Where(upgrade => Harvest.Instance.IsCurrencyMine(upgrade, currency));
        }

        public static System.DateTime CurrencyFilledUtcTime(Upgrade upgrade)
        {
            var levelRule = LevelRule(upgrade);
            // A zero or negative rate means the mine never fills. Returning MaxValue keeps such a
            // mine out of FindNextBuildingToFill and avoids a division by zero.
            if (levelRule == null || levelRule.CurrencyPerSecond <= 0) { return System.DateTime.MaxValue; }

            var capacity = levelRule.CurrencyCapacity;
            // The fill time counts from the last harvest: capacity 1000 at 2 per second gives
            // HarvestedAt plus 500 seconds.
            return upgrade.HarvestedAt.AddSeconds(capacity/levelRule.CurrencyPerSecond);
        }

        public static BuildingLevelRule GetCurrentBuildingLevelRule(BuildingRule building, Upgrade upgrade)
        {
            if (building == null)
            {
                Log.WarnNullRef("Rules", "Building");
                return null;
            }
            if (upgrade == null)
            {
                Log.WarnNullRef("Rules",                  $"Upgrade '{building.Name}' not found in upgrade rules.");
                return null;
            }

            var level = upgrade.Level;
            if (building.Levels == null || building.Levels.Count == 0)
            {
                Log.WarnNullRef("Rules",                  $"Building '{building.Name}' has no Levels in Building rules.");
                return null;
            }

            // Unlike LevelRule(BuildingRule, int), this clamps at both ends: with 3 levels, level
            // 0 reads index 0 and level 5 reads index 2.
            var i = Mathf.Clamp(level-1, 0, building.Levels.Count-1);
            return building.Levels[i];
        }

        public static string BuildingName(Upgrade upgrade)
        {
            if (upgrade == null)
            {
                Log.ErrorNullRef("BuildingService", "UpgradeData");
                return null;
            }

            var upgradeRule = Upgrades.UpgradeRule(upgrade);
            if (upgradeRule == null)
            {
                Log.ErrorNullRef("BuildingService",                 $"upgradeRule. Could not find UpgradeRule with name={upgrade.UpgradeName}");
                return null;
            }

            // Non-building upgrades give null without logging.
            if (upgradeRule.Type != UpgradeType.Building) { return null; }

            var buildingName = upgradeRule.UpgradedEntityName;
            return buildingName;
        }

        public static BuildingRule GetRule(UpgradeRule upgradeRule)
        {
            var buildingName = upgradeRule.UpgradedEntityName;
            if (string.IsNullOrEmpty(buildingName))
            {
                Log.ErrorNullRef("BuildingService",                 $"buildingname for {upgradeRule.Name}");
                return null;
            }

            return Rules.Buildings.TryGetValue(buildingName);
        }

        public static VillageEntityRule GetVillageEntityRule(UpgradeRule upgradeRule)
        {
            var villageEntityName = upgradeRule.Name;
            if (string.IsNullOrEmpty(villageEntityName))
            {
                Log.ErrorNullRef("BuildingService",                 $"villageEntity for {upgradeRule}");
                return null;
            }

            // Compares each entity's Name with the upgrade rule's own Name, not
            // UpgradedEntityName. The first match wins, and no match gives null.
            foreach (var villageEntity in Rules.VillageEntities)
            {
                if (villageEntity.Value.Name == villageEntityName) { return villageEntity.Value; }
            }

            return null;
        }

        public static BuildingLevelRule LevelRule(Upgrade upgrade)
        {
            if (upgrade == null)
            {
                Log.ErrorNullRef("BuildingService", "upgrade");
                return null;
            }

            // Only building upgrades have level rules. Others give null, and
            // CurrentBuildingLevelRules filters those out.
            return upgrade.Type != UpgradeType.Building ? null : LevelRule(upgrade.Rule, upgrade.Level);
        }

        public static BuildingLevelRule LevelRule(UpgradeRule upgradeRule, int level)
        {
            var buildingRule = GetRule(upgradeRule);
            if (buildingRule == null)
            {
                Log.WarnNullRef("BuildingService",                 $"buildingRule for upgradeRule: {upgradeRule.Name} ({upgradeRule.UpgradedEntityName})");
                return null;
            }

            return LevelRule(buildingRule, level);
        }

        public static BuildingLevelRule LevelRule(string buildingName, int level)
        {
            var     buildingRule = Rules.Buildings.TryGetValue(buildingName);
            return LevelRule(buildingRule, level);
        }

        public static BuildingLevelRule LevelRule(BuildingRule buildingRule, int level)
        {
            if (buildingRule == null)
            {
                Log.WarnNullRef("BuildingService", "BuildingRule");
                return null;
            }

            if (buildingRule.Levels == null)
            {
                Log.WarnNullRef("BuildingService",                 $"BuildingRule.Levels for {buildingRule.Name}");
                return null;
            }

            // Levels are 1-based. A level above the list is capped to the last entry, but level 0
            // or below gives null: with 3 levels, level 5 reads index 2 and level 0 returns null.
            // An empty Levels list ends at index -1 and also returns null.
            var levelIndex = level - 1;
            if (levelIndex >= buildingRule.Levels.Count) { levelIndex = buildingRule.Levels.Count - 1; }
            if (levelIndex < 0) { return null; }

            return buildingRule.Levels[levelIndex];
        }

        public List<BuildingLevelRule> CurrentBuildingLevelRules
        {
            get
            {
                var list  = Upgrades.CurrentUpgrades;
                // Every current upgrade is mapped. Non-building ones come back null and the Where
                // drops them.
                var rules = list.Select<Upgrade, BuildingLevelRule>(LevelRule);
                return rules.Where(buildingLevelRule => buildingLevelRule != null).ToList();
            }
        }

        public int MojoAtLevelStart
        {
            get { return CurrentBuildingLevelRules.FindSum(rule => rule.MojoAtLevelStart); }
        }

        public static void SelectAndCollectBuilding(MonoBehaviour instance, Upgrade upgrade)
        {
            // The selection runs in LoadVillage's completion callback, after the village scene has
            // loaded.
            SceneService.LoadVillage(null,
                () =>
                {
                    SelectAndCollectBuilding(upgrade);
                });
        }

        static void SelectAndCollectBuilding(Upgrade upgrade)
        {
            // The scroll handler is set before selecting, so it is already in place when the
            // camera reaches the selected entity.
            Singleton<Village.UI.VillageCameraPanel>.Instance.EntityScrolledTo = OnScrolledToCollectUpgrade;
            Singleton<Village.VillageEntityPanel>.Instance.SelectUpgrade(upgrade, false);
        }

        static void OnScrolledToCollectUpgrade(Village.VillageEntity villageEntity)
        {
            // Collects the scrolled-to entity's Upgrade. Once collection completes, it opens the
            // Collect scene for that upgrade.
            Singleton<Upgrades>.Instance.CollectUpgrade(villageEntity.Upgrade,
                                                        () => SceneService.LoadCollect(villageEntity.Upgrade, true, null, null, null));
            // Clearing the handler makes it fire only once, so later scrolls do not trigger
            // collection.
            Singleton<Village.UI.VillageCameraPanel>.Instance.EntityScrolledTo = null;
        }

        public static void SelectBuilding(MonoBehaviour behaviour, Upgrade rule)
        {
            SceneService.LoadVillage(null,
                () =>
                {
                    Singleton<Village.VillageEntityPanel>.Instance.SelectUpgrade(rule, false);
                });
        }

        public override IEnumerable<BuildingRule> All()
        {
            return Rules.Buildings.Values;
        }

        protected override UpgradeType Type()
        {
            return UpgradeType.Building;
        }

        public int TownHallLevel
        {
            get
            {
                // Returns 0 when no unlocked upgrade has the TownHall id.
                var upgrade = UnlockedUpgrades.FirstOrDefault(rule => rule.Id == UpgradeId.TownHall);
                return upgrade != null ? upgrade.Level : 0;
            }
        }

        public override bool IsCategory(BuildingRule rule, string category)
        {
            return false;
        }
    }
}
