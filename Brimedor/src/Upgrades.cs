/*
 * Keeps the player's upgrade records in a static list and answers rule-based questions about them:
 * the next level's rule, requirements, cost, star multipliers, unlock state and sort order.
 * UpdateFromDb merges server records by id and then adds an empty record for every rule that lacks
 * one. The Start coroutine waits for game progress, then builds reverse links on level rules
 * showing which upgrades each level enables. A record's Level counts completed levels, so
 * Levels[Level] is the rule for the next one. Collect, buy and unlock requests go to LoginServer,
 * and their callbacks log analytics, run the caller's callback and raise UpgradeCollected.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Brimedor;
using Brimedor.Db;
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;

public class Upgrades : Singleton<Upgrades>
{
    /// <summary>
    /// Static, so every Upgrades instance and static member shares one list; lookups scan it
    /// linearly.
    /// </summary>
    public static readonly List<Upgrade> CurrentUpgrades = new List<Upgrade>();

    private readonly List<Upgrade> startedUpgrades = new List<Upgrade>();
    private readonly List<Upgrade> completedUpgrades = new List<Upgrade>();

    public static event Action<Upgrade> UpgradeStarted;
    public static event Action<Upgrade> UpgradeCompleted;
    public static event Action<Upgrade> UpgradeCollected;

    /// <summary>
    /// Evaluated lazily, so each enumeration re-checks CanUpgrade against the current records.
    /// </summary>
    public IEnumerable<Upgrade> AvailableUpgrades
    {
        get { return CurrentUpgrades.Where(CanUpgrade); }
    }

    public bool AnyAvailableUpgrades
    {
        get { return CurrentUpgrades.Any(CanUpgrade); }
    }

    
    public static void UpdateFromDb(PlayerResponse response)
    {
        var upgrades = response.Upgrades;
        UpdateFromDb(upgrades, response.Event);
    }

    /// <summary>
    /// Merges records by id: an existing record takes the new DbUpgrade, and a rise in its Level
    /// raises UpgradeCollected (2 to 3 does, 3 to 3 does not). Unknown ids are appended and null
    /// entries are skipped. A null or empty list skips the merge, but the fill step below still
    /// runs.
    /// </summary>
    public static void UpdateFromDb(List<DbUpgrade> upgrades, DbEvent dbEvent = DbEvent.None)
    {
        if (upgrades != null && upgrades.Count > 0)
        {
            for (var i = 0; i < upgrades.Count; i++)
            {
                var serverUpgrade = upgrades[i];
                if (serverUpgrade == null)
                {
                    continue;
                }

                var upgrade = CurrentUpgrades.FindFirstOrDefault(data => data.Id == serverUpgrade._id);
                if (upgrade != null)
                {
                    // Read before the new DbUpgrade is assigned, so the comparison sees the old
                    // level.
                    var previousLevel = upgrade.Level;
                    upgrade.DbUpgrade = serverUpgrade;
                    if (upgrade.Level > previousLevel)
                    {
                        NotifyUpgradeCollected(upgrade);
                    }
                }
                else
                {
                    CurrentUpgrades.Add(new Upgrade(serverUpgrade));
                }
            }
        }

        // Add missing ones
        foreach (var upgradeRule in Rules.Upgrades.Values)
        {
            if(upgradeRule == null)
                continue;
            
            var upgradeId = upgradeRule.UpgradeId;
            var upgrade = CurrentUpgrades.FindFirstOrDefault(data => data.Id == upgradeId);
            if (upgrade == null)
            {
                // Gives each rule a record carrying only its id, so later name lookups find
                // something even if the server sent nothing for it.
                CurrentUpgrades.Add(new Upgrade(new DbUpgrade { _id = upgradeId }));
            }
        }
    }

    /// <summary>
    /// Unity runs Start as a coroutine, so the computation waits until game progress has loaded.
    /// </summary>
    [UsedImplicitly]
    public IEnumerator Start()
    {
        yield return new WaitForGameProgressToLoad();
        ComputeProvidedUpgradesPerLevel();
    }

    /// <summary>
    /// Inverts requirements. If Levels[2] of upgrade A requires B at level 4, then
    /// B.Levels[3].ProvidesUpgrades["A"] becomes 3. AutoLevel rules are also added to
    /// ProvidesAutoUpgrades. The dictionary write overwrites, but the list append adds another
    /// entry on each call.
    /// </summary>
    public static void ComputeProvidedUpgradesPerLevel()
    {
        if (Rules.Upgrades == null)
        {
            Log.Error("Upgrade", "Cannot compute provided upgrades per level since Rules.Upgrades is null.");
            return;
        }

        if (Rules.Upgrades.Count == 0)
        {
            Log.Error("Upgrade", "Cannot compute provided upgrades per level since Rules.Upgrades contains no upgrades.");
            return;
        }

        foreach (var upgradeRule in Rules.Upgrades.Values)
        {
            if(upgradeRule == null)
                continue;
            
            if (upgradeRule.Levels == null)
            {
                Log.Error("Upgrade", upgradeRule.Name + " has null levels.");
                continue;
            }

            for (var level = 0; level < upgradeRule.Levels.Count; level++)
            {
                var upgradeLevelRule = upgradeRule.Levels[level];
                if (string.IsNullOrEmpty(upgradeLevelRule.RequiresUpgrade))
                {
                    continue;
                }
                var upgradeRequiredUpgradeRule = Rules.Upgrades.TryGetValue(upgradeLevelRule.RequiresUpgrade);


                // Skips requirements whose rule is missing, has no levels, or has a RequiresLevel
                // outside 1 to Levels.Count, which keeps the index below in range.
                if (upgradeRequiredUpgradeRule == null
                    || upgradeRequiredUpgradeRule.Levels == null
                    || upgradeLevelRule.RequiresLevel <= 0
                    || upgradeRequiredUpgradeRule.Levels.Count < upgradeLevelRule.RequiresLevel)
                {
                    continue;
                }

                var requiredUpgradeLevelRule = upgradeRequiredUpgradeRule.Levels[upgradeLevelRule.RequiresLevel - 1];
                if (requiredUpgradeLevelRule == null)
                {
                    continue;
                }

                if (requiredUpgradeLevelRule.ProvidesUpgrades == null)
                {
                    requiredUpgradeLevelRule.ProvidesUpgrades = new Dictionary<string, int>();
                }

                requiredUpgradeLevelRule.ProvidesUpgrades[upgradeRule.Name] = level+1;

                if (upgradeRule.AutoLevel)
                {
                    if (requiredUpgradeLevelRule.ProvidesAutoUpgrades == null)
                    {
                        requiredUpgradeLevelRule.ProvidesAutoUpgrades = new List<ProvidedUpgradeRule>();
                    }
                    requiredUpgradeLevelRule.ProvidesAutoUpgrades.Add(new ProvidedUpgradeRule
                    {
                        Id = upgradeRule.Id,
                        Level = level+1,
                        UpgradeId = upgradeRule.UpgradeId
                    });
                }
            }
        }
    }

    /// <summary>
    /// Finds the record by name through the list's TryGetValue extension; callers in this class
    /// treat null as not found.
    /// </summary>
    public Upgrade Upgrade(string upgradeName)
    {
        var upgradeObj = CurrentUpgrades.TryGetValue(upgradeName);
        if (upgradeObj != null)
        {
            return upgradeObj;
        }

        upgradeObj = CurrentUpgrades.TryGetValue(upgradeName);

        return upgradeObj;
    }

    /// <summary>
    /// Stars index the settings list, clamped to its last entry; with 3 multipliers and 5 stars,
    /// index 2 is used. The list must hold at least one entry. A missing record or a value below 1
    /// yields 1.
    /// </summary>
    public float StarDamageMultipler(string upgradeName)
    {
        var upgrade = Upgrade(upgradeName);
        if (upgrade == null)
        {
            Log.Error("Upgrade", "Upgrade '" + upgradeName + "' not found.", this);
            return 1.0f;
        }
        var index = Mathf.Min(upgrade.Stars, Rules.Settings.Battle.StarDamageMultipliers.Count - 1);
        var damageMultiplier = Rules.Settings.Battle.StarDamageMultipliers[index];
        if (damageMultiplier >= 1.0f)
        {
            return damageMultiplier;
        }
        
        Log.Error("Upgrade", "DamageMultiplier cannot be less than 1.");
        return 1.0f;
    }

    /// <summary>
    /// Uses the same clamping and fallback to 1 as the damage multiplier, but with the health list.
    /// </summary>
    public float StarHealthMultipler(string upgradeName)
    {
        var upgrade = Upgrade(upgradeName);
        if (upgrade == null)
        {
            Log.Error("Upgrade", "Upgrade '" + upgradeName + "' not found.", this);
            return 1.0f;
        }
        var index = Mathf.Min(upgrade.Stars, Rules.Settings.Battle.StarHealthMultipliers.Count - 1);
        var healthMultiplier = Rules.Settings.Battle.StarHealthMultipliers[index];
        if (healthMultiplier >= 1.0f)
        {
            return healthMultiplier;
        }
        Log.Error("Unit", "HealthMultiplier cannot be less than 1.");
        return 1.0f;
    }

    /// <summary>
    /// Matches on UpgradeName and returns 0 when no record has that name.
    /// </summary>
    public int UpgradeLevel(string upgradeName)
    {
        var upgrade = CurrentUpgrades.Find(data => data.UpgradeName == upgradeName);
        if (upgrade != null)
        {
            return upgrade.Level;
        }

        return 0;
    }

    public static UpgradeLevelRule FindNextUpgradeLevelRule(Upgrade currentUpgradeLevel)
    {
        if(currentUpgradeLevel == null)
            return null;
        
        return FindNextUpgradeLevelRule(currentUpgradeLevel.UpgradeName, currentUpgradeLevel.Level);
    }

    /// <summary>
    /// Returns Levels[level], the rule for the level after the current one. With 5 levels, level 0
    /// gives Levels[0] and level 5 gives null, meaning maxed out. A missing rule or null levels is
    /// logged and gives null.
    /// </summary>
    public static UpgradeLevelRule FindNextUpgradeLevelRule(string upgradeName, int level)
    {
        if(string.IsNullOrEmpty(upgradeName))
            return null;
        
        var upgradeRule = Rules.Upgrades.TryGetValue(upgradeName);
        if (upgradeRule == null)
        {
            Log.Error("Rules", "Could not find upgrade '" + upgradeName + "' in rules.");
            return null;
        }

        var currentVal = level;
        var levels = upgradeRule.Levels;
        if (levels == null)
        {
            Log.Error("Rules", "Could not find upgrade levels for '" + upgradeName + "' in rules.");
            return null;
        }

        return levels.Count > currentVal ? levels[currentVal] : null;
    }


    /// <summary>
    /// Reads upgrade.Rule before any null check, so the argument must not be null. It is true only
    /// for a level-0 upgrade that can take its next level and is not marked coming soon.
    /// </summary>
    public bool CanUnlock(Upgrade upgrade)
    {
        var comingSoon = upgrade.Rule.ComingSoon;

        return upgrade.Level == 0 && CanUpgrade(upgrade) && !comingSoon;
    }

    /// <summary>
    /// False when null or maxed. True when the next level names no requirement or the required
    /// record is not found. Otherwise the required record's level must reach RequiresLevel; needing
    /// B at 3 with B at 2 gives false.
    /// </summary>
    public bool CanUpgrade(Upgrade upgrade)
    {
        if (upgrade == null)
            return false;

        var nextUpgradeLevel = FindNextUpgradeLevelRule(upgrade);
        if (nextUpgradeLevel == null)
        {
            return false; // this is the highest level
        }


        var required = RequiredUpgrade(upgrade);
        if (required == null || required.Upgrade == null)
        {
            return true;
        }

        return required.Level <= required.Upgrade.Level;
    }

    public RequiredUpgrade RequiredUpgrade(Upgrade upgrade)
    {
        if(upgrade == null)
        {
            Log.WarnNullRef("Upgrade", "upgrade", this);
            return null;
        }
        
        return RequiredUpgrade(upgrade.UpgradeName, upgrade.Level);
    }
    /// <summary>
    /// Describes the next level's requirement. It is null when the name is empty, the upgrade is
    /// maxed (which logs a warning) or no upgrade is required. Its Upgrade can be null when no
    /// record matches RequiresUpgrade.
    /// </summary>
    public RequiredUpgrade RequiredUpgrade(string upgradeName, int level)
    {
        if(string.IsNullOrEmpty(upgradeName))
        {
            Log.WarnNullRef("Upgrade", "upgradeName", this);
            return null;
        }
        
        var levelRule = FindNextUpgradeLevelRule(upgradeName, level);
        if (levelRule == null)
        {
            Log.WarnNullRef("Upgrade", "levelRule", this);
            return null;
        }
        
        if (string.IsNullOrEmpty(levelRule.RequiresUpgrade))
        {
            return null;
        }

        var required = Upgrade(levelRule.RequiresUpgrade);

        return new RequiredUpgrade
                   {
                       Upgrade = required,
                       Level = levelRule.RequiresLevel
                   };
    }


    /// <summary>
    /// Dereferences each lookup, so every rule of the type needs a record in CurrentUpgrades, as
    /// UpdateFromDb's fill step provides for rules in Rules.Upgrades.
    /// </summary>
    public int MaxUpgradeLevel(UpgradeType upgradeType)
    {
        return PlayerEntityService.AllOfType(upgradeType).FindMax(rule => Upgrade(rule.Name).Level);
    }

    public int UpgradeTypeLevelSum(UpgradeType upgradeType)
    {
        return PlayerEntityService.AllOfType(upgradeType).FindSum(rule => Upgrade(rule.Name).Level);
    }

    /// <summary>
    /// Counts selectable upgrades at or above minLevel from the service matching the type; any
    /// other type gives 0.
    /// </summary>
    public int UpgradeTypeMinLevelCount(UpgradeType upgradeType, int minLevel)
    {
        switch (upgradeType)
        {
            case UpgradeType.Unit: return Singleton<UnitService>.Instance.SelectableUpgrades.Count(rule => rule.Level >= minLevel);
            case UpgradeType.Spell: return Singleton<SpellService>.Instance.SelectableUpgrades.Count(rule => rule.Level >= minLevel);
            case UpgradeType.Building: return Singleton<BuildingService>.Instance.SelectableUpgrades.Count(rule => rule.Level >= minLevel);
            case UpgradeType.Ultimate: return Singleton<UltimateService>.Instance.SelectableUpgrades.Count(rule => rule.Level >= minLevel);
        }

        return 0;
    }

    public static UpgradeRule GetUpgradeRule(string upgradeName)
    {
        return Rules.Upgrades.TryGetValue(upgradeName);
    }
    
    /// <summary>
    /// Sends the current gold and gem balances with the id. The callback marks the collect as a
    /// speedup when the server event is UpgradeHurried.
    /// </summary>
    public void CollectUpgrade(Upgrade upgrade, Action success = null)
    {
        if (upgrade == null)
        {
            Log.ErrorNullRef("Upgrade", "upgrade", this);
            return;
        }

        var request = new CollectUpgradeRequest
        {
            UpgradeId = upgrade.Id,
            Gold = Currencies.Get(Currency.Gold),
            Gems = Currencies.Get(Currency.Gems)
        };

        LoginServer.Execute("Upgrades/Collect", request, response => OnUpgradeCollected(upgrade, response.Event == DbEvent.UpgradeHurried, success));
    }

    public void BuyUpgrade(Upgrade upgrade, Action success = null)
    {
        if (upgrade == null)
        {
            Log.ErrorNullRef("Upgrade", "upgrade", this);
            return;
        }

        var request = new UpgradeRequest
        {
            UpgradeId = upgrade.Id
        };

        // Purchases always report speedup as false.
        LoginServer.Execute("Upgrades/Buy", request, response => OnUpgradeCollected(upgrade, false, success));
    }

    /// <summary>
    /// Rejects upgrades whose Unlockable flag is false before sending. The callback reports speedup
    /// as true when the response event is None.
    /// </summary>
    public void Unlock(Upgrade upgrade)
    {
        if (upgrade == null)
        {
            Log.ErrorNullRef("Upgrade", "upgrade", this);
            return;
        }
        
        if (!upgrade.Unlockable)
        {
            Log.Error("Upgrade", "Upgrade is not unlockable", this);
            return;
        }

        var request = new UpgradeRequest
        {
            UpgradeId = upgrade.Id
        };

        LoginServer.Execute("Upgrades/Unlock", request, response => OnUpgradeCollected(upgrade, response.Event == DbEvent.None, null));
    }

    /// <summary>
    /// Order is analytics, then the caller's callback, then the event. UpdateFromDb also raises
    /// UpgradeCollected when a merged record's level rises, so a listener may hear from both paths.
    /// </summary>
    private void OnUpgradeCollected(Upgrade upgrade, bool speedup, Action success = null)
    {
        if (upgrade == null) return;

        AnalyticsService.LogEvent("CollectUpgrade",
                                  new object[]
                                      {
                                          "UpgradeName", upgrade.UpgradeName,
                                          "Level", upgrade.Level,
                                          "Type", (int)upgrade.Type,
                                          "Speedup", speedup
                                      }
                                  );

        if (success != null)
        {
            success();
        }

        if (UpgradeCollected != null)
            UpgradeCollected(upgrade);
    }

    /// <summary>
    /// Prices the next level only; a null or maxed upgrade costs nothing.
    /// </summary>
    public CurrencyValue UpgradeCost(Upgrade upgrade)
    {
        if (upgrade == null)
            return CurrencyValue.None;

        var current = FindNextUpgradeLevelRule(upgrade);
        return UpgradeCost(current);
    }

    /// <summary>
    /// Gems take precedence, so GemCost 5 with GoldCost 200 gives 5 gems; when both are zero or
    /// less it returns None.
    /// </summary>
    private static CurrencyValue UpgradeCost(UpgradeLevelRule current)
    {
        if (current == null)
            return CurrencyValue.None;

        if (current.GemCost > 0)
        {
            return new CurrencyValue(Currency.Gems, current.GemCost);
        }

        if (current.GoldCost > 0)
        {
            return new CurrencyValue(Currency.Gold, current.GoldCost);
        }

        return CurrencyValue.None;
    }

    private static UpgradeLevelRule UpgradeLevelRule(Upgrade upgrade)
    {
        if (upgrade == null)
        {
            Log.ErrorNullRef("Upgrade", "upgrade", null);
            return null;
        }

        return UpgradeLevelRule(upgrade.UpgradeName, upgrade.Level);
    }

    /// <summary>
    /// Clamps instead of returning null, so with 5 levels a level of 7 reads Levels[4]. Index level
    /// is the next level's rule, matching FindNextUpgradeLevelRule below the top. An unknown name
    /// throws on the null rule.
    /// </summary>
    private static UpgradeLevelRule UpgradeLevelRule(string upgradeName, int level)
    {
        var upgradeRule = UpgradeRule(upgradeName);
        var finalLevel = Mathf.Clamp(level, 0, upgradeRule.Levels.Count - 1);

        var upgradeLevelRule = upgradeRule.Levels[finalLevel];
        return upgradeLevelRule;
    }

    public static UpgradeRule UpgradeRule(Upgrade upgrade)
    {
        if (upgrade != null)
        {
            return UpgradeRule(upgrade.UpgradeName);
        }

        Log.ErrorNullRef("Upgrade", "upgrade", null);
        return null;
    }

    /// <summary>
    /// Logs and returns null for an empty name; an unknown name returns whatever TryGetValue gives
    /// without logging.
    /// </summary>
    public static UpgradeRule UpgradeRule(string upgradeName)
    {
        if (string.IsNullOrEmpty(upgradeName))
        {
            Log.ErrorNullRef("Upgrade", "upgradeName", null);
            return null;
        }

        var upgradeRule = Rules.Upgrades.TryGetValue(upgradeName);

        return upgradeRule;
    }

    /// <summary>
    /// A null record or level 0 shows LOCKED, except level-0 buildings, which show
    /// UNDER_CONSTRUCTION; higher levels fill the LEVEL_X pattern with the level.
    /// </summary>
    public string FormatedLevelString(Upgrade upgrade)
    {
        if (upgrade == null)
        {
            return Polyglot.Localization.Get("LOCKED");
        }

        var upgradeLevel = upgrade.Level;

        if (upgradeLevel == 0)
        {
            var upgradeRule = Rules.Upgrades.TryGetValue(upgrade.UpgradeName);
            if (upgradeRule == null || upgradeRule.Type != UpgradeType.Building)
            {
                return Polyglot.Localization.Get("LOCKED");
            }
            return Polyglot.Localization.Get("UNDER_CONSTRUCTION");
        }

        return string.Format(Polyglot.Localization.Get("LEVEL_X"), upgradeLevel);
    }

    /// <summary>
    /// With no current army nothing is banned. Otherwise a rule is banned if it is in any banned
    /// category, or if a non-empty keep list exists and the rule is in none of its categories.
    /// </summary>
    private static bool IsBanned (UpgradeRule rule)
    {
        var currentArmy = Brimedor.Army.ArmyService.FindCurrentArmyRule;
        if (currentArmy != null)
        {
            var banCategories = currentArmy.BannedCategories;
            var keepCategories = currentArmy.KeepCategories;
            if ((banCategories != null && banCategories.Length > 0 && rule.IsAnyCategory (banCategories))
                || (keepCategories != null && keepCategories.Length > 0 && rule.IsAnyCategory (keepCategories) == false))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Forced only when the current army lists the rule's name among its forced units.
    /// </summary>
    private static bool IsForced(UpgradeRule rule)
    {
        var currentArmy = Brimedor.Army.ArmyService.FindCurrentArmyRule;
        if (currentArmy != null)
        {
            var forcedUnits = currentArmy.ForcedUnits;
            if (forcedUnits != null && forcedUnits.Length > 0 && forcedUnits.Contains (rule.Name))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Orders rules with nulls last, banned rules after unbanned, forced rules first, then by Type,
    /// then by PlayerEntityService sort order. When neither rule has a sortable entity, the lower
    /// upgrade level comes first.
    /// </summary>
    public static int SortUpgradeRule(UpgradeRule x, UpgradeRule y)
    {
        if(x == null)
            return  1;
        if(y == null)
            return -1;
        // bans
        if (IsBanned (x) != IsBanned (y))
        {
            return IsBanned (x) ? 1 : -1;
        }

        // forces
        if (IsForced (x) != IsForced (y))
        {
            return IsForced (x) ? -1 : 1;
        }

        var order = x.Type.CompareTo(y.Type);
        if (order != 0)
        {
            return order;
        }
        if (order == 0)
        {
            var sortOrderX = PlayerEntityService.SortableEntity(x);
            var sortOrderY = PlayerEntityService.SortableEntity(y);
            if(sortOrderX == null && sortOrderY == null)
            {
                var upgradeX = Singleton<Upgrades>.Instance.Upgrade(x.Name);
                var upgradeY = Singleton<Upgrades>.Instance.Upgrade(y.Name);
                if(upgradeY == null)
                    return 1;
                if(upgradeX == null)
                    return -1;

                order = upgradeX.Level.CompareTo(upgradeY.Level);
                if (order != 0)
                {
                    return order;
                }
            }
            if(sortOrderX == null)
                return 1;
            if(sortOrderY == null)
                return -1;
            return PlayerEntityService.SortOrder(sortOrderX, sortOrderY);
        }
        return string.Compare(x.Name, y.Name, StringComparison.Ordinal);
    }

    /// <summary>
    /// Unlocked means a record exists with Level above 0, so the empty records from UpdateFromDb
    /// count as locked unless their level says otherwise.
    /// </summary>
    public static bool IsUnlocked (INamedRule namedRule)
    {
        var upgrade = Singleton<Upgrades>.Instance.Upgrade(namedRule.Name);
        return IsUnlocked(upgrade);
    }

    private static bool IsUnlocked (Upgrade upgrade)
    {
        return upgrade != null && upgrade.Level > 0;
    }

    public bool IsUnlocked (UpgradeRule upgradeRule)
    {
        var upgrade = Upgrade(upgradeRule);
        return IsUnlocked(upgrade);
    }

    public Upgrade Upgrade (UpgradeRule upgradeRule)
    {
        if (upgradeRule == null)
        {
            return null;
        }

       return Upgrade (upgradeRule.Name);
    }

    /// <summary>
    /// Converts the required record into its rule; a null required record reaches
    /// UpgradeRule(Upgrade), which logs an error and returns null.
    /// </summary>
    public UpgradeRule RequiredUpgradeRule(Upgrade upgrade)
    {
        var required = RequiredUpgrade(upgrade);
        if (required == null)
        {
            return null;
        }

        return UpgradeRule(required.Upgrade);
    }

    /// <summary>
    /// Raises the event only when a listener is attached.
    /// </summary>
    private static void NotifyUpgradeCollected(Upgrade upgrade)
    {
        if (UpgradeCollected != null)
            UpgradeCollected(upgrade);
    }
}
