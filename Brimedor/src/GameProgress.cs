/*
 * Keeps the player's lasting game progress in the singleton's Data object: army loadouts, win,
 * placement, cast and kill counters, campaign stage positions, viewed locations and prompt flags.
 * Start subscribes to Stage events, so placements, sales, spell casts and victories update the
 * counters during play. After loading, OnLoaded fills in absent collections. Once Rules is loaded,
 * it then blanks army entries that no longer match an unlocked rule and steps the data version
 * forward. Most members read or write Instance.Data through static accessors, and many setters
 * call SetDirty so that the base class persists the change.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Polyglot;
using TrollsModel;
using TrollsModel.Push;
using TrollsModel.Rules;

public class GameProgress : DatabaseStoredSettings<GameProgress, GameProgressData>
{
    /// <summary>
    /// Gold resource owned by this component; ResetGame sets it straight back to zero.
    /// </summary>
    public Resource Gold = new Resource();

    /// <summary>
    /// False when no instance exists yet, so callers can query this before the singleton is created
    /// without touching Instance.
    /// </summary>
    public static bool IsLoaded
    {
        get { return HasInstance() && Instance.Loaded; }
    }

    /// <summary>
    /// Raised by DebugReset after the data object has been replaced, so listeners can reread
    /// progress.
    /// </summary>
    public static event Action Reset;


    [UsedImplicitly]
    protected void Start()
    {
        base.Start();

        // Each handler below turns one stage event into a change in Data; victories go through
        // IncreaseWinCount.
        Stage.LevelEndedEvent += OnLevelEndedEvent;
        Stage.UnitPlaced += OnUnitPlaced;
        Stage.SpellCast += OnSpellCast;
        Stage.UnitSold += OnUnitSold;
    }

    private void OnSpellCast(UpgradeRule rule)
    {
        // Keyed by the upgraded entity's name, not by the rule itself; the single-argument lookup
        // helper supplies the starting value for a name seen for the first time.
        SpellCastCounts[rule.UpgradedEntityName] = SpellCastCounts.TryGetValue(rule.UpgradedEntityName) + 1;
    }

    private void OnUnitPlaced(string entityName)
    {
        UnitPlaceCounts[entityName] = UnitPlaceCounts.TryGetValue(entityName) + 1;
    }

    private void OnUnitSold(string entityName)
    {
        // Selling undoes a placement. The count is written only when it stays at zero or above, so
        // selling with a count of 0 leaves 0 instead of -1, while a count of 2 becomes 1.
        int newValue = UnitPlaceCounts.TryGetValue(entityName)-1;     
        if (newValue >= 0)
        {
            UnitPlaceCounts[entityName] = newValue;
        }
    }

    private void OnLevelEndedEvent(LevelRule levelRule, LevelEndType levelEndType)
    {
        // Defeats and other end types leave the win counters untouched.
        if (levelEndType == LevelEndType.Victory)
        {
            IncreaseWinCount(levelRule.Type);
        }
    }

    protected override void OnLoaded(bool success)
    {
        // Stored data may lack these collections; replacing null with empty ones lets the cleanup
        // below and later callers iterate without null checks.
        if (Data.Armies == null)
        {
            Instance.Data.Armies = new List<ArmyData>();
        }

        if (Data.Stages == null)
        {
            Instance.Data.Stages = new Dictionary<string, StageData>();
        }

        if (Data.LevelsUnlocked == null)
        {
            Instance.Data.LevelsUnlocked = new List<string>();
        }

        // Runs before first-time setup is started, and does nothing until Rules has loaded.
        CleanupAfterLoadingRules();

        if (!success)
        {
            // When the base reports a failed load, FirstTimeSetup stamps the creation time once
            // rules are available.
            StartCoroutine(FirstTimeSetup());
        }
    }

    private static void CleanupAfterLoadingRules()
    {
        // Cleanup compares saved names against the rules, so it is skipped entirely while rules
        // are not loaded or the singleton does not exist.
        if (!Rules.IsLoaded)
        {
            return;
        }

        if (!HasInstance())
        {
            return;
        }

        // Armies are cleaned before the version is advanced.
        CleanupArmies();
        UpgradeVersion();
    }

    private static void UpgradeVersion()
    {
        // The steps run in sequence within one call: data at version 0 becomes 1, and the next
        // check then moves it to 2; version 2 or higher is left as is.
        if (Instance.Data.Version == 0)
        {
            Instance.Data.Version = 1;
        }

        if (Instance.Data.Version == 1)
        {
            Instance.Data.Version = 2;
        }
    }

    private static void UpgradeToVersion1()
    {
    }

    private static void UpgradeToVersion2()
    {
    }

    /// <summary>
    /// Cleans up units, spells and ultimates of the player's army
    /// Because the host may update the rules between releases, there could be:
    /// * References to non-usable upgrades
    /// </summary>
    private static void CleanupArmies()
    {
        // Set only when an entry is cleared, so an army that already matches the rules queues no
        // save.
        bool dirty = false;
        for (int armyIndex = 0; armyIndex < Instance.Data.Armies.Count; armyIndex++)
        {
            ArmyData armyData = Instance.Data.Armies[armyIndex];
            // Null army slots are skipped and left in place.
            if (armyData == null)
            {
                continue;
            }

            // Units, spells and ultimates are each checked against rules of their own UpgradeType,
            // so a name that exists only as a spell still fails in the unit list.
            for (int unitIndex = armyData.Units.Count - 1; unitIndex >= 0; unitIndex--)
            {
                string unitName = armyData.Units[unitIndex];
                if (IsUpgradeRuleValidAndUnlocked(unitName, UpgradeType.Unit))
                {
                    continue;
                }
                // Invalid entries are blanked rather than removed, keeping each list's length and
                // slot positions; an empty name passes IsUpgradeRuleValidAndUnlocked, so blanked
                // slots survive later cleanups unchanged.
                armyData.Units[unitIndex] = string.Empty;
                dirty = true;
            }

            for (int spellIndex = armyData.Spells.Count - 1; spellIndex >= 0; spellIndex--)
            {
                string spellName = armyData.Spells[spellIndex];
                if (IsUpgradeRuleValidAndUnlocked(spellName, UpgradeType.Spell))
                {
                    continue;
                }
                armyData.Spells[spellIndex] = string.Empty;
                dirty = true;
            }

            for (int ultimateIndex = armyData.Ultimates.Count - 1; ultimateIndex >= 0; ultimateIndex--)
            {
                string ultimateName = armyData.Ultimates[ultimateIndex];
                if (IsUpgradeRuleValidAndUnlocked(ultimateName, UpgradeType.Ultimate))
                {
                    continue;
                }
                armyData.Ultimates[ultimateIndex] = string.Empty;
                dirty = true;
            }
        }

        if (dirty)
        {
            Instance.SetDirty();
        }
    }

    /// <summary>
    /// Checks whether the passed entityName uses the passed entityType and exists in the rules
    /// </summary>
    /// <param name="entityName"></param>
    /// <param name="type"></param>
    /// <returns></returns>
    public static bool IsUpgradeRuleValid(string entityName, UpgradeType type)
    {
        // An empty name is treated as an empty slot and counts as valid.
        if (string.IsNullOrEmpty(entityName))
        {
            return true;
        }

        // A name unknown to the rules, or registered under another upgrade type, is rejected
        // before the player entity check.
        UpgradeRule upgrade = Rules.Upgrades.TryGetValue(entityName);
        if (upgrade == null)
        {
            return false;
        }

        if (upgrade.Type != type)
        {
            return false;
        }

        // Unlike IsUpgradeRuleValidAndUnlocked, the unlock state is not consulted here.
        bool isPlayerEntityValid = PlayerEntityService.ExistsTargetRule(upgrade);
        if (!isPlayerEntityValid)
        {
            return false;
        }

        return isPlayerEntityValid;
    }

    private IEnumerator FirstTimeSetup()
    {
        // Polls once per frame until rules are loaded.
        while (!Rules.IsLoaded)
        {
            yield return null;
        }
        // Stamped in UTC, so the stored value does not depend on the device's time zone.
        Instance.Data.UtcCreatedTime = DateTime.UtcNow;
    }

    /// <summary>
    /// Checks whether the passed entityName uses the passed entityType and exists in the rules and is unlocked
    /// </summary>
    /// <param name="entityName"></param>
    /// <param name="type"></param>
    /// <returns></returns>
    public static bool IsUpgradeRuleValidAndUnlocked(string entityName, UpgradeType type)
    {
        if (string.IsNullOrEmpty(entityName))
        {
            return true;
        }

        UpgradeRule upgrade = Rules.Upgrades.TryGetValue(entityName);
        if (upgrade == null || upgrade.Type != type)
        {
            return false;
        }

        bool isPlayerEntityValid = PlayerEntityService.ExistsTargetRule(upgrade);
        // Both the player entity check and the unlock check are evaluated; the name is accepted
        // only when both hold.
        bool isUnlocked = Upgrades.Instance.IsUnlocked(upgrade);

        return isPlayerEntityValid && isUnlocked;
    }

    public static string CurrentStageName
    {
        get
        {
            // Resolves against the campaign played most recently, as recorded by
            // UpdateCurrentStage.
            return GetCurrentStageName(Instance.Data.LastCampaignPlayed);
        }
    }

    public static string GetCurrentStageName(string campaignName)
    {
        string name = Instance.Data.CurrentCampaignStage.TryGetValue(campaignName);
        // With no stored current stage for the campaign, falls back to the last completed level.
        if (string.IsNullOrEmpty(name))
        {
            name = GetLastPlayedStageName(campaignName);
        }
        return name;
    }

    public static string LastPlayedStageName
    {
        get
        {
            return GetLastPlayedStageName(Instance.Data.LastCampaignPlayed);
        }
    }

    public static string GetLastPlayedStageName(string campaignName)
    {
        CampaignRule campaignLevels = Rules.Campaigns.TryGetValue(campaignName);
        // FindLast walks the campaign's level order and returns the last completed level, or null
        // when none is completed; with levels A, B, C and only A and B completed, the result is B.
        string levelName = campaignLevels.LevelNames.FindLast(Levels.IsCompleted);
        return levelName;
    }

    /// <summary>
    /// Resets the currently stored progress, used for debugging
    /// </summary>
    public static void ClearProgress()
    {
        // Only unlocked levels, stage data and the last campaign are reset; armies, counters and
        // flags are kept.
        Instance.Data.LevelsUnlocked = new List<string>();
        Instance.Data.Stages = new Dictionary<string, StageData>();
        Instance.Data.LastCampaignPlayed = Rules.Settings.GameContent.DefaultCampaign;

        Instance.SetDirty();
    }

    /// <summary>
    /// Instance property that still reads through the singleton's Data.
    /// </summary>
    public List<ArmyData> Armies
    {
        get { return Instance.Data.Armies; }
    }

    public static int InviteRewardsAcceptedCount
    {
        get
        {
            return Instance.Data.InviteRewardsAcceptedCount;
        }
        set
        {
            // Assigning the current value returns early, so no save is queued.
            if (value == Instance.Data.InviteRewardsAcceptedCount)
            {
                return;
            }

            Instance.Data.InviteRewardsAcceptedCount = value;
            Instance.SetDirty();
        }
    }

    public static int GetWinCount(LevelType levelType)
    {
        // Returns 0 rather than throwing when the singleton or its data is not available yet.
        if (!HasInstance() || Instance.Data == null)
        {
            return 0;
        }

        int levelTypeWinCount = Instance.Data.LevelTypeWinCounts.TryGetValue(levelType);
        return levelTypeWinCount;
    }

    public static void IncreaseWinCount(LevelType levelType)
    {
        if (!HasInstance() || Instance.Data == null)
        {
            return;
        }
        
        // The first win for a level type creates its key, which is what HasWonLevelType checks.
        int levelTypeWinCount = Instance.Data.LevelTypeWinCounts.TryGetValue(levelType);
        Instance.Data.LevelTypeWinCounts[levelType] = levelTypeWinCount + 1;
    }

    public static bool HasWonLevelType(LevelType levelType)
    {
        if (!HasInstance() || Instance.Data == null)
        {
            return false;
        }

        // Presence of the key is enough; the count itself is not read.
        return Instance.Data.LevelTypeWinCounts.ContainsKey(levelType);
    }

    /// <summary>
    /// Returns a dictionary containing all currently placed units by entityName
    /// </summary>
    public static Dictionary<string, int> UnitPlaceCounts
    {
        // Returns the live dictionary inside Data, so changes made by callers, such as the
        // placement handlers above, go straight into the stored progress.
        get
        {
            return Instance.Data.UnitTypePlaceCounts;
        }
    }

    /// <summary>
    /// Returns a dictionary containing all currently placed spells by entityName
    /// </summary>
    public static Dictionary<string, int> SpellCastCounts
    {
        get
        {
            return Instance.Data.SpellCastCounts;
        }
    }

    public bool PremiumShopItemPurchased
    {
        get { return Instance.Data.PremiumShopItemPurchased; }
        set
        {
            if (Data.PremiumShopItemPurchased == value)
            {
                return;
            }
            Instance.Data.PremiumShopItemPurchased = value;
            SetDirty();
        }
    }

    /// <summary>
    /// Whether the player has been seen a review request so far or not.
    /// Only one request per device gets made, so multiple accounts only will get one.
    /// </summary>
    public bool AskedForReview
    {
        get { return Instance.Data.AskedForReviewCount > 0; }
    }

    /// <summary>
    /// Whether the player has been asked to like us on Facebook
    /// </summary>
    public bool AskedForFacebookLike
    {
        get { return Instance.Data.AskedForFacebookLike; }
        set
        {
            if (Data.AskedForFacebookLike == value)
            {
                return;
            }
            Instance.Data.AskedForFacebookLike = value;
            SetDirty();
        }
    }

    /// <summary>
    /// Whether the player has been asked whether he gets an invite or not
    /// </summary>
    public static bool CheckedForInvites
    {
        get
        {
            return Instance.Data.CheckedForInvites;
        }

        set
        {
            if (Instance.Data.CheckedForInvites == value)
            {
                return;
            }
            Instance.Data.CheckedForInvites = value;
            Instance.SetDirty();
        }
    }


    public static void UpdateChapterCompletion()
    {
        // Every chapter of every campaign is recomputed from the current state of its levels.
        foreach (CampaignRule campaign in Rules.Campaigns.Values)
        {
            foreach (CampaignChapterRule chapter in campaign.Chapters)
            {
                Levels.Chapter loadedChapter = Levels.GetChapter(chapter);
                // Each chapter starts out complete and golden and is downgraded by its levels, so
                // a chapter with no levels stays both.
                loadedChapter.Complete = true;
                loadedChapter.Golden = true;

                foreach (string levelName in chapter.LevelNames)
                {
                    Levels.Level level = Levels.GetLevel(Rules.Levels.TryGetValue(levelName));
                    // An unfinished level clears both flags, and a finished but non-golden level
                    // clears only Golden; for two completed levels where one is not golden, the
                    // chapter ends Complete but not Golden.
                    if (!level.Completed)
                    {
                        loadedChapter.Complete = false;
                        loadedChapter.Golden = false;
                    }
                    if (!level.Golden)
                    {
                        loadedChapter.Golden = false;
                    }
                }
            }
        }
    }

    public void DebugReset()
    {
        // Data is replaced first; then a save is queued and Reset listeners are told, so they read
        // the fresh data.
        ResetGame();
        SetDirty();
        if (Reset != null)
        {
            Reset();
        }
    }

    private void ResetGame()
    {
        Gold.UpdateValueAndApparentImmediate(0);
        // Replaces the whole data object, then re-stamps the creation time through FirstTimeSetup,
        // as on a first launch.
        Data = new GameProgressData();
        StartCoroutine(FirstTimeSetup());
    }

    public void VikingKilled(UnitRule unitRule)
    {
        string unitName = unitRule.Name;
        // Counts per unit rule name, starting from 0 for a name not yet present.
        int count = Instance.Data.VikingKillCounts.TryGetValue(unitName, 0);
        Instance.Data.VikingKillCounts[unitName] = count + 1;
    }

    public int RecruitedUnits()
    {
        // Counts army entries, null slots included.
        return Instance.Data.Armies.Count;
    }

    public static int Experience
    {
        get
        {
            // Reads 0 while no data object exists.
            return Instance.Data != null ? Instance.Data.Experience : 0;
        }
        set
        {
            Instance.Data.Experience = value;
        }
    }

    public void AddLocationViewed(LocationType location, string campaign = null)
    {
        // A single campaign is wrapped in a one-element array; null becomes a null array, so only
        // the location is recorded.
        AddLocationsViewed(location, campaign != null ? new[] { campaign } : null);
    }

    public void AddLocationsViewed(LocationType location, string[] campaigns)
    {
        // Without a data object, nothing is recorded.
        if (Data != null)
        {
            bool dirty = false;

            if (!Data.LocationsViewed.Contains(location))
            {
                Instance.Data.LocationsViewed.Add(location);
                dirty = true;
            }

            if (campaigns != null)
            {
                foreach (string campaign in campaigns)
                {
                    // Campaign names are recorded only for the Campaign location; empty or already
                    // seen names are skipped.
                    if (location == LocationType.Campaign && !string.IsNullOrEmpty(campaign) &&
                        !Data.CampaignsViewed.Contains(campaign))
                    {
                        Instance.Data.CampaignsViewed.Add(campaign);
                        dirty = true;
                    }
                }
            }

            // A save is queued only if a location or campaign was newly added.
            if (dirty)
            {
                SetDirty();
            }
        }       
    }

    public bool IsLocationViewed(LocationType location, string campaign)
    {
        if (location == LocationType.Campaign)
        {
            // For the Forest campaign, the general Campaign location flag is checked instead of
            // the per-campaign list; any other campaign, null included, is looked up in
            // CampaignsViewed.
            if (!string.IsNullOrEmpty(campaign) && campaign == "Forest")
            {
                return Instance.Data.LocationsViewed.Contains(location);
            }
            return Instance.Data.CampaignsViewed.Contains(campaign);
        }
        return Instance.Data.LocationsViewed.Contains(location);
    }

    public static void UpdateCurrentStage(LevelRule level)
    {
        // Only campaign-type levels whose campaign can be resolved update the position; other
        // levels leave it unchanged.
        if (level != null && level.Type == LevelType.Campaign)
        {
            CampaignRule campaign = Levels.GetCampaign(level);
            if (campaign != null)
            {
                // Stores the level as the campaign's current stage, which GetCurrentStageName
                // prefers over the last completed level.
                Instance.Data.CurrentCampaignStage.AddOrUpdate(campaign.Name, level.Name);
                Instance.Data.LastCampaignPlayed = campaign.Name;

                Instance.SetDirty();
            }
        }
    }

    /// <summary>
    /// Increments the ask count of a push type
    /// 
    /// Used to display early tutorial and export push only once
    /// </summary>
    public static void UpdatePushAskCount(PushType type)
    {
        int pushAskCount = PushAskCount(type);
        // The pre-increment stores the new count, so a type asked 0 times is saved with 1.
        Instance.Data.AskedForPushCount.AddOrUpdate(type, ++pushAskCount);
    }

    /// <summary>
    /// Gets the amount a specific push has been asked for so far
    /// 
    /// Used to display early tutorial and export push only once
    /// </summary>
    public static int PushAskCount(PushType type)
    {
        return Instance.Data.AskedForPushCount.TryGetValue(type);
    }

    /// <summary>
    /// Literally how often this player has seen the review prompt
    /// </summary>
    public static int AskedForReviewCount
    {
        get
        {
            return Instance.Data.AskedForReviewCount;
        }

        set
        {
            Instance.Data.AskedForReviewCount = value;
            Instance.SetDirty();
        }
    }
}
