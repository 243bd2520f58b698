/*
 * Loads every game rule set once, each through its own RuleLoader, and exposes the results as
 * static properties that the rest of the game reads. LoadAllRules moves the loaded state forward,
 * loads each resource in turn, marks the rules Loaded and then raises RulesChanged on the
 * singleton instance. A loader that throws is logged and kept, so loading always reaches Loaded
 * even when some rule sets failed. Listeners subscribe through AddRulesChangedListener, which also
 * calls them at once if rules are already loaded.
 */
using System;
using System.Diagnostics;
using JetBrains.Annotations;
using UnityEngine;
using TrollsModel.Rules;
using Debug = UnityEngine.Debug;

/// <summary>
/// Static interface for the rule temlate manager class.
/// Loads rules templates
/// </summary>
public class Rules : ServiceSingleton<Rules>
{    
    /// <summary>
    /// Each static loader field stays null until LoadAllRules assigns it, and a property below
    /// returns its loader's Rules.
    /// </summary>
    private static RuleLoader<GameRules> gameRulesLoader;

    private static RuleLoader<RuleDictionary<AchievementRule>> achievements;
    private static RuleLoader<RuleDictionary<ArmyRule>> armies;
    private static RuleLoader<RuleDictionary<AssetBundleRule>> assetBundles;
    private static RuleLoader<RuleDictionary<BuffRule>> buffs;
    private static RuleLoader<RuleDictionary<BuildingRule>> buildings;    
    private static RuleLoader<RuleDictionary<CampaignRule>> campaigns;
    private static RuleLoader<RuleDictionary<ConsumableItemRule>> consumableItems;
    private static RuleLoader<RuleDictionary<LaneRule>> lanes;
    private static RuleLoader<LevelRuleDictionary> levels;
    private static RuleLoader<RuleDictionary<LevelCostRule>> levelCosts;
    private static RuleLoader<RuleDictionary<LevelTemplateRule>> levelTemplates;
    private static RuleLoader<RuleDictionary<LootRule>> loot;
    private static RuleLoader<RuleDictionary<ObjectiveRule>> objectives;
    private static RuleLoader<RuleDictionary<TrollsModel.ShopRules.OfferRule>> offers;
    private static RuleLoader<RuleDictionary<PowerCurveRule>> powerCurves;
    private static RuleLoader<RuleDictionary<ProceduralPowerCurveRule>> proceduralCurves;    
    private static RuleLoader<RuleDictionary<ResourceRule>> resources;
    private static RuleLoader<RuleDictionary<ShardLootRule>> shardLoot;
    private static RuleLoader<RuleDictionary<SpellRule>> spells;
    private static RuleLoader<RuleDictionary<TileMapRule>> tileMaps;
    private static RuleLoader<RuleDictionary<StarCalculationRule>> starCalculations;
    private static RuleLoader<RuleDictionary<TimedContentRule>> timedContent;
    private static RuleLoader<RuleDictionary<TrollsModel.TutorialRules.TutorialRule>> tutorials;
    private static RuleLoader<RuleDictionary<UnitRule>> units;
    private static RuleLoader<RuleDictionary<UnlockRule>> unlocks;
    private static RuleLoader<RuleDictionary<UpgradeRule>> upgrades;
    private static RuleLoader<RuleDictionary<TrollsModel.VillageEntityRule>> villageEntities;
    private static RuleLoader<WarchiefRules> warchiefRules;
    private static RuleLoader<RuleDictionary<LevelBackgroundRule>> levelBackgrounds;
    private static RuleLoader<RuleDictionary<UIRule>> uis;
    private static RuleLoader<RuleDictionary<TrollsModel.Push.PushMessageRule>> pushMessages;
    private static RuleLoader<RuleDictionary<ServerTimerRule>> serverTimers;
    private static RuleLoader<RuleDictionary<NormalEnemyWeightRule>> normalEnemyWeights;
    private static GameRules root;

    /// <summary>
    /// Instance event, so listeners belong to the singleton instance, while the rule data itself is
    /// static.
    /// </summary>
    private event Action RulesChanged;

    public const int RuleVersion = 9;

    /// <summary>
    /// Moves NotLoaded -&gt; Loading -&gt; Loaded exactly once; nothing here resets it, so rules load
    /// only once per run.
    /// </summary>
    public static LoadedState State { get; private set; }

    /// <summary>
    /// False both before loading starts and while LoadAllRules is running.
    /// </summary>
    public static bool IsLoaded
    {
        get { return State == LoadedState.Loaded; }
    }

    public static SettingsRule Settings
    {
        // The only property that checks for a missing loader or missing rules, returning null
        // instead of throwing before or after a failed load.
        get { return gameRulesLoader == null ? null : gameRulesLoader.Rules == null ? null : gameRulesLoader.Rules.Settings; }
    }

    /// <summary>
    /// These accessors dereference their loader directly, so reading one before LoadAllRules has
    /// assigned it throws a NullReferenceException.
    /// </summary>
    public static RuleDictionary<AchievementRule> Achievements { get { return achievements.Rules; } }
    public static RuleDictionary<ArmyRule> Army { get { return armies.Rules; } }
    /// <summary>
    /// The setter replaces the loaded asset bundle rules in place, so later reads see the new
    /// dictionary.
    /// </summary>
    public static RuleDictionary<AssetBundleRule> AssetBundles 
    {
        get { return assetBundles.Rules; } 
        set { assetBundles.Rules = value; } 
    }
    public static RuleDictionary<BuffRule> Buffs { get { return buffs.Rules; } }
    public static RuleDictionary<BuildingRule> Buildings { get { return buildings.Rules; } }    
    public static RuleDictionary<CampaignRule> Campaigns { get { return campaigns.Rules; } }
    public static RuleDictionary<ConsumableItemRule> ConsumableItems { get { return consumableItems.Rules; } }
    public static RuleDictionary<LaneRule> Lanes { get { return lanes.Rules; } }
    public static LevelRuleDictionary Levels { get { return levels.Rules; } }
    public static RuleDictionary<LevelCostRule> LevelCosts { get { return levelCosts.Rules; } }
    public static RuleDictionary<LevelTemplateRule> LevelTemplates { get { return levelTemplates.Rules; } }
    public static RuleDictionary<LootRule> Loot { get { return loot.Rules; } }
    public static RuleDictionary<ObjectiveRule> Objectives { get { return objectives.Rules; } }
    public static RuleDictionary<TrollsModel.ShopRules.OfferRule> Offers { get { return offers.Rules; } }
    public static RuleDictionary<PowerCurveRule> PowerCurves { get { return powerCurves.Rules; } }
    public static RuleDictionary<ProceduralPowerCurveRule> ProceduralPowerCurves { get { return proceduralCurves.Rules; } }    
    public static RuleDictionary<ResourceRule> Resources { get { return resources.Rules; } }
    public static RuleDictionary<ShardLootRule> ShardLoot { get { return shardLoot.Rules; } }
    public static RuleDictionary<SpellRule> Spells { get { return spells.Rules; } }
    public static RuleDictionary<TileMapRule> TileMaps { get { return tileMaps.Rules; } }
    public static RuleDictionary<StarCalculationRule> Starcalculations { get { return starCalculations.Rules; } }
    public static RuleDictionary<TimedContentRule> TimedContent { get { return timedContent.Rules; } }
    public static RuleDictionary<TrollsModel.TutorialRules.TutorialRule> Tutorials { get { return tutorials.Rules; } }
    public static RuleDictionary<UnlockRule> Unlocks { get { return unlocks.Rules; } }
    public static RuleDictionary<UnitRule> Units { get { return units.Rules; } }
    public static RuleDictionary<UpgradeRule> Upgrades { get { return upgrades.Rules; } }
    public static RuleDictionary<TrollsModel.VillageEntityRule> VillageEntities { get { return villageEntities.Rules; } }
    public static RuleDictionary<LevelBackgroundRule> LevelBackgrounds { get { return levelBackgrounds.Rules; } }
    public static RuleDictionary<UIRule> UIs { get { return uis.Rules; } }
    public static RuleDictionary<TrollsModel.Push.PushMessageRule> PushMessages { get { return pushMessages.Rules; } }
    public static WarchiefRules Warchief { get { return warchiefRules.Rules; } }
    public static RuleDictionary<ServerTimerRule> ServerTimers { get { return serverTimers.Rules; } }
    public static RuleDictionary<NormalEnemyWeightRule> NormalEnemyWeights { get { return normalEnemyWeights.Rules; } }

    private static string RuleDirectory
    {
        // Builds the folder path from the application's data path.
        get { return Application.dataPath + "/Resources/Rules/"; }
    }

    public static void AddRulesChangedListener(Action listener, bool invoke = true)
    {
        // Removing before adding keeps a listener from being subscribed twice when it registers
        // again.
        Instance.RulesChanged -= listener;
        Instance.RulesChanged += listener;
        // A listener added after loading would miss the one notification LoadAllRules sends, so it
        // is called here at once unless invoke is false.
        if(invoke && IsLoaded) listener();
    }

    public static void DeregisterRulesChangedListener(Action listener)
    {
        // Returns early when no instance exists.
        if (!HasInstance()) return;
        Instance.RulesChanged -= listener;
    }

    /// <summary>
    /// Always returns the loader, even when Initialize or Load threw, so a failed rule set leaves a
    /// loader whose Rules may be empty or null instead of a null field.
    /// </summary>
    private static RuleLoader<TRule> LoadRules<TRule>(string resourceName) where TRule : class, IRule, new()
    {
        var loader = new RuleLoader<TRule>(resourceName);
        
        try
        {
            loader.Initialize();
            loader.Load();
        } 
        catch (Exception exception)
        {
            // Both messages go to the Unity log: first the whole exception, then its message,
            // stack trace and inner exception.
            Debug.LogError("Caught exception when loading rules '" + resourceName + "': " + exception);
            Debug.LogError(exception.Message + " " + exception.StackTrace + " " + exception.InnerException);
        }
        
        return loader;
    }

    public static void LoadAllRules()
    {
        // Any call after the first returns here, including calls made while loading is still in
        // progress.
        if(State != LoadedState.NotLoaded)
            return;

        // Set before loading so a nested call during loading sees a state other than NotLoaded and returns.
        State = LoadedState.Loading;

        // Each loader is assigned as soon as it returns, and an exception in one is caught inside
        // LoadRules, so the rest still load.
        armies = LoadRules<RuleDictionary<ArmyRule>>("ArmyRules");
        assetBundles = LoadRules<RuleDictionary<AssetBundleRule>>("AssetBundles");
        gameRulesLoader = LoadRules<GameRules>("GameRules");
        consumableItems = LoadRules<RuleDictionary<ConsumableItemRule>>("ConsumableItemRules");
        warchiefRules = LoadRules<WarchiefRules>("WarchiefRules");
        powerCurves = LoadRules<RuleDictionary<PowerCurveRule>>("PowerCurveRules");
        proceduralCurves = LoadRules<RuleDictionary<ProceduralPowerCurveRule>>("ProceduralCurveRules");
        achievements = LoadRules<RuleDictionary<AchievementRule>>("AchievementRules");
        campaigns = LoadRules<RuleDictionary<CampaignRule>>("CampaignRules");
        offers = LoadRules<RuleDictionary<TrollsModel.ShopRules.OfferRule>>("OfferRules");
        upgrades = LoadRules<RuleDictionary<UpgradeRule>>("UpgradeRules");
        buildings = LoadRules<RuleDictionary<BuildingRule>>("BuildingRules");
        units = LoadRules<RuleDictionary<UnitRule>>("UnitRules");
        unlocks = LoadRules<RuleDictionary<UnlockRule>>("UnlockRules");
        levelCosts = LoadRules<RuleDictionary<LevelCostRule>>("LevelCostRules");
        levelTemplates = LoadRules<RuleDictionary<LevelTemplateRule>>("LevelTemplateRules");
        loot = LoadRules<RuleDictionary<LootRule>>("LootRules");
        objectives = LoadRules<RuleDictionary<ObjectiveRule>>("ObjectiveRules");
        shardLoot = LoadRules<RuleDictionary<ShardLootRule>>("ShardWeightRules");
        tileMaps = LoadRules<RuleDictionary<TileMapRule>>("TileMapRules");
        starCalculations = LoadRules<RuleDictionary<StarCalculationRule>>("StarCalculationRules");
        timedContent = LoadRules<RuleDictionary<TimedContentRule>>("TimedContentRules");
        tutorials = LoadRules<RuleDictionary<TrollsModel.TutorialRules.TutorialRule>>("TutorialRules");
        spells = LoadRules<RuleDictionary<SpellRule>>("SpellRules");
        lanes = LoadRules<RuleDictionary<LaneRule>>("LaneRules");
        resources = LoadRules<RuleDictionary<ResourceRule>>("ResourceRules");
        levels = LoadRules<LevelRuleDictionary>("LevelRules");
        buffs = LoadRules<RuleDictionary<BuffRule>>("BuffRules");
        villageEntities = LoadRules<RuleDictionary<TrollsModel.VillageEntityRule>>("VillageEntityRules");
        levelBackgrounds = LoadRules<RuleDictionary<LevelBackgroundRule>>("LevelBackgroundRules");
        uis = LoadRules<RuleDictionary<UIRule>>("UIRules");
        pushMessages = LoadRules<RuleDictionary<TrollsModel.Push.PushMessageRule>>("PushMessageRules");
        serverTimers = LoadRules<RuleDictionary<ServerTimerRule>>("ServerTimerRules");        
        normalEnemyWeights = LoadRules<RuleDictionary<NormalEnemyWeightRule>>("NormalEnemyWeightRules");        

        // Reached even if some rule sets failed to load, so IsLoaded says only that loading has
        // finished.
        State = LoadedState.Loaded;

        // Notifies only when the singleton already exists, since listeners can only be attached
        // through it.
        if (HasInstance())
            Instance.NotifyRulesChanged();
    }

    private void NotifyRulesChanged()
    {
        // Null when no listener is subscribed, so it is checked before raising.
        if (RulesChanged != null)
            RulesChanged();
    }

    /// <summary>
    /// Calls to this method are compiled out unless UNITY_EDITOR is defined, so it runs only in
    /// editor builds.
    /// </summary>
    [Conditional("UNITY_EDITOR")]
    public static void LoadRulesInEditor()
    {
        LoadAllRules();
    }
}
