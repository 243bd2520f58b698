/*
 * Tracks the player's achievement state by pairing each loaded achievement rule with the server's
 * record of the level collected so far and a locally computed current level and progress. Start
 * builds the list once rules are loaded, and UpdateFromServer attaches server records by matching
 * the rule name to the record id. UpdateAchievement derives CurrentLevel and Progress from
 * game-progress counters through FindCurrentLevelProgress and a per-type helper. Collect sends a
 * collect request to the login server, and its callback recomputes the achievement. Static events
 * tell listeners about refreshes, collected levels and profile-part selection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;

public class Achievements : Singleton<Achievements>
{
    /// <summary>
    /// Runtime view of one achievement: the rule, the server record (DbAchievement) and the derived
    /// CurrentLevel and Progress, which the outer class's UpdateAchievement writes.
    /// </summary>
    public class Achievement : ILocalizedName, ILocalizedDesc
    {
        public RenderTexture texture;
        /// <summary>
        /// Number of levels reached, counted from 1. UpdateAchievement caps it at CollectedLevel +
        /// 1, so at most one new level is ahead of the collected one. It equals LevelCount once
        /// every level is met and collected.
        /// </summary>
        public int CurrentLevel;
        /// <summary>
        /// Progress value for the level being worked on; when that level is already met it holds
        /// that level's required Count, so a progress bar shows full.
        /// </summary>
        public int Progress;

        public Achievement(AchievementRule achievementRule)
        {
            AchievementRule = achievementRule;
        }

        public DbAchievement DbAchievement { get; set; }

        public AchievementRule AchievementRule { get; private set; }

        /// <summary>
        /// Falls back to the rule-wide key only when CurrentLevelRule is null, which happens when
        /// the rule or its Levels list is null.
        /// </summary>
        public string NameLocalizationKey
        {
            get { return CurrentLevelRule != null ? CurrentLevelRule.NameLocalizationKey : AchievementRule.NameLocalizationKey; }
        }

        public string DescLocalizationKey
        {
            get { return CurrentLevelRule != null ? CurrentLevelRule.DescLocalizationKey : AchievementRule.DescLocalizationKey; }
        }

        public int Count
        {
            get { return CurrentLevelRule != null ? CurrentLevelRule.Count : 0; } 
        }

        public int MinLevel
        {
            get { return CurrentLevelRule != null ? CurrentLevelRule.MinLevel : 0; }
        }

        public int LevelCount
        {
            get { return AchievementRule.Levels.Count; }
        }

        /// <summary>
        /// Zero until a server record is attached, so a fresh achievement counts as nothing
        /// collected.
        /// </summary>
        public int CollectedLevel
        {
            get { return DbAchievement != null ? DbAchievement.Level : 0; }
        }

        /// <summary>
        /// True while at least one reached level is not yet collected; the upper bound keeps
        /// CurrentLevel within the rule's level count.
        /// </summary>
        public bool Collectable
        {
            get
            {
                bool collectable = CollectedLevel < CurrentLevel && CurrentLevel <= LevelCount;

                return collectable;
            }
        }

        /// <summary>
        /// Example: 3 levels, CollectedLevel 3 and CurrentLevel 3 gives true; CollectedLevel 2 and
        /// CurrentLevel 3 is Collectable instead.
        /// </summary>
        public bool Completed
        {
            get { return CollectedLevel == CurrentLevel && CurrentLevel == LevelCount; }
        }

        public bool IsAvailable
        {
            get
            {
                return GameProgressConditions.Check(CurrentLevelRule.Conditions);
            }
        }

        /// <summary>
        /// Picks the level after the last collected one. CollectedLevel is a 1-based count, so it
        /// serves directly as the 0-based index of the next level, clamped to the last index.
        /// Example: 3 levels, collected 1 gives Levels[1]; collected 3 is clamped to Levels[2].
        /// </summary>
        public AchievementLevelRule CurrentLevelRule
        {
            get
            {
                if (AchievementRule == null) return null;
                if (AchievementRule.Levels == null) return null;

                // The clamp keeps a fully collected achievement from indexing past the end of
                // Levels.
                int collectedAchievementLevel = Mathf.Min(CollectedLevel, AchievementRule.Levels.Count - 1);
                return AchievementRule.Levels[collectedAchievementLevel];
            }
        }

        public string Name
        {
            get { return AchievementRule != null ? AchievementRule.Name : null; }
        }

        public override string ToString()
        {
            return RestTools.ToJson(DbAchievement);
        }
    }

    /// <summary>
    /// Profile-part view of an achievement rule that always reads its first level, regardless of
    /// how many levels are collected.
    /// </summary>
    public class ProfilePart : ILocalizedName, ILocalizedDesc
    {
        public ProfilePart(AchievementRule achievementRule)
        {
            AchievementRule = achievementRule;
        }

        /// <summary>
        /// Shares the achievement's server record reference, so IsUnlocked follows that record.
        /// </summary>
        public ProfilePart(Achievement achievement)
        {
            AchievementRule = achievement.AchievementRule;
            DbAchievement = achievement.DbAchievement;
        }

        public DbAchievement DbAchievement { get; set; }

        public AchievementRule AchievementRule { get; private set; }

        public string NameLocalizationKey
        {
            get { return AchievementRule.Levels[0].NameLocalizationKey; }
            set { }
        }

        public string DescLocalizationKey
        {
            get { return AchievementRule.Levels[0].DescLocalizationKey; }
            set { }
        }

        public int Count
        {
            get { return CurrentLevelRule != null ? CurrentLevelRule.Count : 0; }
        }

        public bool IsUnlocked
        {
            get { return DbAchievement != null && DbAchievement.Level > 0; }
        }

        public AchievementLevelRule CurrentLevelRule
        {
            get { return AchievementRule.Levels[0]; }
        }

        public string Name
        {
            get { return AchievementRule != null ? AchievementRule.Name : null; }
        }

        public override string ToString()
        {
            return RestTools.ToJson(DbAchievement);
        }
    }

    /// <summary>
    /// Raised at the end of UpdateFromServer and UpdateProgress after the levels are recomputed.
    /// </summary>
    public static event Action Updated;

    /// <summary>
    /// Raised once per achievement whose collected level went up during a non-login server update.
    /// </summary>
    public static event Action<AchievementLevelRule> Collected;

    public static event Action<AchievementLevelRule> PartSelected;

    /// <summary>
    /// One entry per rule in Rules.Achievements, filled by Start; UpdateFromServer reorders it with
    /// SortAchievementStatus.
    /// </summary>
    public static List<Achievement> CurrentAchievements = new List<Achievement>();

    /// <summary>
    /// Snapshot of CurrentAchievements holding only each rule and CurrentLevel, with no server
    /// record and no Progress.
    /// </summary>
    public static List<Achievement> LastCurrentAchievements;

    /// <summary>
    /// Coroutine that checks once per frame until rules are loaded; before it finishes the list is
    /// empty, and server updates find no match to update.
    /// </summary>
    [UsedImplicitly]
    private IEnumerator Start()
    {
        while (!Rules.IsLoaded)
        {
            yield return null;
        }

        foreach (AchievementRule rule in Rules.Achievements.Values)
        {
            CurrentAchievements.Add(new Achievement(rule));
        }
    }

    /// <summary>
    /// With login true, server records are only attached during the loop, and every achievement is
    /// recomputed afterward without raising Collected or PartSelected. Otherwise each matched
    /// achievement is recomputed at once, and the events fire when its collected level rose above
    /// the value it had before the new record.
    /// </summary>
    public static void UpdateFromServer(IEnumerable<DbAchievement> serverAchievements, bool login = false)
    {
        bool collectedSomething = false;

        foreach (DbAchievement serverAchievement in serverAchievements)
        {
            if (serverAchievement == null) continue;
            // Matches by rule name against the server id; records with no matching rule are
            // skipped.
            var achievement = CurrentAchievements.FirstOrDefault(status => status.AchievementRule.Name == serverAchievement._id);
            if (achievement == null) continue;
            // Read before the new record is assigned, because CollectedLevel comes from
            // DbAchievement.
            int previousCollectedLevel = achievement.CollectedLevel;

            achievement.DbAchievement = serverAchievement;

            if (login) continue;

            UpdateAchievement(achievement);

            // Achievement was collected.
            if (achievement.CollectedLevel > previousCollectedLevel)
            {
                collectedSomething = true;

                ReportAchievementToThirdParty(achievement.Name, achievement.CurrentLevel);

                if (Collected != null)
                {
                    // Passes the rule for the level after the newly collected one, clamped to the
                    // last level, because CurrentLevelRule indexes by the collected count.
                    Collected(achievement.CurrentLevelRule);
                }

                if (PartSelected != null)
                {
                    PartSelected(achievement.CurrentLevelRule); // Automatically set profile part when collecting function.
                }
            }
        }

        if (login)
        {
            foreach (Achievement achievement in CurrentAchievements)
            {
                UpdateAchievement(achievement);
            }
        }

        // Sorting runs after every achievement is recomputed, because the comparer reads
        // Collectable and Progress.
        CurrentAchievements.Sort(SortAchievementStatus);

        // The snapshot is taken only when none exists yet; later refreshes go through an explicit
        // UpdateLastCurrentAchievements call.
        if (LastCurrentAchievements.IsNullOrEmpty())
        {
            UpdateLastCurrentAchievements();
        }

        if (collectedSomething)
        {
            // Plays the sound once per update, however many achievements were collected.
            Singleton<Brimedor.Sound>.Instance.PlayAchievementCollect();
        }

        if (Updated != null)
        {
            Updated();
        }
    }

    /// <summary>
    /// Rebuilds the snapshot in place when it has entries, so existing references to the list see
    /// the new contents.
    /// </summary>
    public static void UpdateLastCurrentAchievements() 
    {
        if (LastCurrentAchievements.IsNullOrEmpty())
        {
            LastCurrentAchievements = new List<Achievement>();
        }
        else
        {
            LastCurrentAchievements.Clear();
        }

        foreach (var currentAchievement in CurrentAchievements)
        {
            var newLastAchievement = new Achievement(currentAchievement.AchievementRule) { CurrentLevel = currentAchievement.CurrentLevel };
            LastCurrentAchievements.Add(newLastAchievement);
        }
    }

    /// <summary>
    /// Recomputes levels from local game progress without touching server records, then notifies
    /// listeners.
    /// </summary>
    public static void UpdateProgress()
    {
        foreach (Achievement achievement in CurrentAchievements)
        {
            UpdateAchievement(achievement);
        }

        if (Updated != null)
        {
            Updated();
        }
    }

    public static bool AnyAchievementsCollectable
    {
        get { return CurrentAchievements.Any(achievement => achievement.Collectable); }
    }

    /// <summary>
    /// Assumes three levels per rule rather than reading each rule's Levels count.
    /// </summary>
    public static int TotalAchievementLevelCount
    {
        get { return Rules.Achievements.Count * 3; }
    }

    /// <summary>
    /// Adds up CurrentLevel, the reached level, not CollectedLevel from the server records.
    /// </summary>
    public static int CollectedAchievementLevelCount
    {
        get
        {
            int count = 0;
            foreach (Achievement current in CurrentAchievements)
            {
                count += current != null ? current.CurrentLevel : 0;
            }
            return count;
        }
    }

    public static Achievement Get(string achievementName)
    {
        return CurrentAchievements.FirstOrDefault(status => status.Name == achievementName);
    }

    /// <summary>
    /// True only when achievementLevel is exactly the next level to collect. Example:
    /// CollectedLevel 1 and CurrentLevel 2 give true for level 2 and false for level 3.
    /// </summary>
    public static bool IsCollectable(string achievementName, int achievementLevel)
    {
        var achievement = Get(achievementName);
        if (achievement == null)
        {
            Log.Error("Achievements", "Achievement '" + achievementName + "' not found.", null);
            return false;
        }

        return achievement.Collectable && achievement.CollectedLevel == achievementLevel - 1;
    }

    public static bool IsCollected(string achievementName, int achievementLevel)
    {
        var achievement = Get(achievementName);
        if (achievement == null)
        {
            Log.Error("Achievements", "Achievement '" + achievementName + "' not found.", null);
            return false;
        }

        return achievement.CollectedLevel >= achievementLevel;
    }

    /// <summary>
    /// Writes CurrentLevel and Progress. If the levels met go beyond the collected level,
    /// CurrentLevel is held at one past the collected level and Progress becomes that level's
    /// required Count. Example: Counts 10/50/100, progress 60, collected 0: the scan gives level 2,
    /// which is held to 1 with Progress 10.
    /// </summary>
    private static void UpdateAchievement(Achievement achievement)
    {
        AchievementRule achievementRule = achievement.AchievementRule;

        // find the highest level that was satisfied
        int tempCurrentLevel;
        int progress;
        // Runs before the name and Levels checks; when either check fails, the method returns and
        // the previous CurrentLevel and Progress stay as they were.
        FindCurrentLevelProgress(achievementRule, out tempCurrentLevel, out progress);

        string name = achievementRule.Name;

        if (string.IsNullOrEmpty(name))
        {
            Log.ErrorNullRef("Achievements", achievementRule + ".Name", null);
            return;
        }
        if (achievementRule.Levels == null)
        {
            Log.ErrorNullRef("Achievements", "Achievements." + name + ".Levels", null);
            return;
        }

        int collectedLevel = achievement.CollectedLevel;
        if (collectedLevel < tempCurrentLevel)
        {
            // achievement.Count comes from CurrentLevelRule, which is chosen by the collected
            // level, so this is the requirement of the level now ready to collect.
            progress = achievement.Count;
            tempCurrentLevel = collectedLevel + 1;
        }

        achievement.CurrentLevel = tempCurrentLevel;
        achievement.Progress = progress;
    }

    /// <summary>
    /// Walks the levels in order and stops at the first unmet one. The returned index is therefore
    /// the number of consecutive levels met. Example: Counts 10/50/100 with progress 60 return
    /// index 2 and progress 60. When all levels are met, the index is Levels.Count and progress is
    /// capped at the last Count. An empty Levels list gives 0 and 0.
    /// </summary>
    private static void FindCurrentLevelProgress(AchievementRule achievementRule, out int currentLevelIndex, out int progress)
    {
        var achievementLevelRules = achievementRule.Levels;
        if (achievementLevelRules == null)
        {
            Log.ErrorNullRef("Achievements", "Achievements." + achievementRule.Name + ".Levels");
            currentLevelIndex = 0;
            progress = 0;
            return;
        }

        int requiredCount = 0;

        currentLevelIndex = 0;
        while (currentLevelIndex < achievementLevelRules.Count)
        {
            AchievementLevelRule achievementLevelRule = achievementLevelRules[currentLevelIndex];

            // Progress is recomputed for every level because some types (CampaignStars,
            // UpgradeTypeLevelCount) depend on the level rule. Most types give the same value each
            // pass.
            switch (achievementRule.Type)
            {
                case AchievementType.CampaignChapterProgress:
                    progress = CampaignChapterProgress(achievementRule);
                    break;

                case AchievementType.CampaignStars:
                    progress = CampaignChapterStars(achievementRule, achievementLevelRule);
                    break;

                case AchievementType.CurrencyGathered:
                    progress = CurrencyGatheredProgress(achievementRule);
                    break;

                case AchievementType.CurrencyGatheredSouls:
                    progress = CurrencyGatheredProgress(achievementRule);
                    break;

                case AchievementType.CurrencyGatheredCrowns:
                    progress = CurrencyGatheredProgress(achievementRule);
                    break;

                case AchievementType.LevelTypeWinCount:
                    progress = LevelTypeWinCountProgress(achievementRule);
                    break;

                case AchievementType.MaxUpgradeLevel:
                    progress = MaxUpgradeLevelProgress(achievementRule);
                    break;

                case AchievementType.Sell:
                    progress = 0;
                    break;

                case AchievementType.UpgradeLevel:
                    progress = UpgradeLevelProgress(achievementRule);
                    break;

                case AchievementType.UpgradeTypeLevelCount:
                    progress = UpgradeTypeLevelCountProgress(achievementRule, achievementLevelRule);
                    break;

                case AchievementType.UpgradeCount:
                    progress = UpgradeCountProgress(achievementRule);
                    break;

                case AchievementType.UnitTypePlaceCount:
                    progress = UnitTypePlaceCountProgress(achievementRule);
                    break;

                case AchievementType.SpellTypeCastCount:
                    progress = SpellTypeCastCountProgress(achievementRule);
                    break;

                case AchievementType.VikingKillCount:
                    progress = VikingKillCountProgress(achievementRule);
                    break;

                case AchievementType.WarchiefLevel:
                    progress = Warchief.WarchiefLevel;
                    break;

                case AchievementType.None:
                    progress = 0;
                    // None and unknown types return immediately with progress 0, leaving the index
                    // at the level being checked, which is 0 on the first pass.
                    return;

                default:
                    progress = 0;
                    return;
            }

            requiredCount = achievementLevelRule.Count;

            // A negative progress from the campaign helpers is below any non-negative Count, so
            // the level counts as unmet.
            if (progress < requiredCount)
            {
                // this level is not satisfied. current level is the last satisfied level + 1
                return;
            }

            currentLevelIndex += 1;
        }

        currentLevelIndex = achievementRule.Levels.Count;
        // Caps progress at the last level's requirement, so a count beyond the top level does not
        // show more than the final target.
        progress = requiredCount;
    }

    private static int MaxUpgradeLevelProgress(AchievementRule achievementRule)
    {
        if (achievementRule == null)
        {
            Log.WarnNullRef("Achievements", "AchievementRule");
            return 0;
        }

        return Singleton<Upgrades>.Instance.MaxUpgradeLevel(achievementRule.UpgradeType);
    }
    
    private static int UpgradeLevelProgress(AchievementRule achievementRule)
    {
        if (achievementRule == null) 
        {
            Log.WarnNullRef("Achievements", "AchievementRule");
            return 0; 
        }

        Upgrade upgrade = Singleton<Upgrades>.Instance.Upgrade(achievementRule.UpgradeName);
        if (upgrade == null) return 0;
        return upgrade.Level;
    }

    private static int UpgradeCountProgress(AchievementRule achievementRule)
    {
        if (achievementRule == null)
        {
            Log.WarnNullRef("Achievements", "AchievementRule");
            return 0;
        }

        // Progress is the sum of levels across every upgrade of the rule's type.
        return Singleton<Upgrades>.Instance.UpgradeTypeLevelSum(achievementRule.UpgradeType);
    }

    private static int UpgradeTypeLevelCountProgress(AchievementRule achievementRule, AchievementLevelRule levelRule)
    {
        if (achievementRule == null)
        {
            Log.WarnNullRef("Achievements", "AchievementRule");
            return 0;
        }

        // Depends on the level rule: counts upgrades of the type at or above that level's
        // MinLevel, so each pass of the level loop can yield a different value.
        return Singleton<Upgrades>.Instance.UpgradeTypeMinLevelCount(achievementRule.UpgradeType, levelRule.MinLevel);
    }

    private static int CurrencyGatheredProgress(AchievementRule achievementRule)
    {
        if (achievementRule == null)
        {
            Log.WarnNullRef("Achievements", "AchievementRule");
            return 0;
        }

        // The gathered amount is cast to int, so any fractional part is dropped.
        return (int) Currencies.Gathered(achievementRule.Currency);
    }

    private static int LevelTypeWinCountProgress(AchievementRule achievementRule)
    {
        if (achievementRule == null)
        {
            Log.WarnNullRef("Achievements", "AchievementRule");
            return 0;
        }

        return GameProgress.GetWinCount(achievementRule.LevelType);
    }

    private static int UnitTypePlaceCountProgress(AchievementRule achievementRule)
    {
        if (achievementRule == null)
        {
            Log.WarnNullRef("Achievements", "AchievementRule");
            return 0;
        }

        string unitName = achievementRule.UnitName;
        if (string.IsNullOrEmpty(unitName)) return 0;

        int value;
        // A unit missing from the dictionary leaves value at its default of 0.
        GameProgress.UnitPlaceCounts.TryGetValue(unitName, out value);
        return value;
    }

    private static int SpellTypeCastCountProgress(AchievementRule achievementRule)
    {
        string spellName = achievementRule.SpellName;
        if (string.IsNullOrEmpty(spellName)) return 0;

        int value;
        GameProgress.SpellCastCounts.TryGetValue(spellName, out value);
        return value;
    }

    private static int VikingKillCountProgress(AchievementRule achievementRule)
    {
        string unitName = achievementRule.UnitName;
        // An empty unit name counts kills of every unit by summing all entries.
        if (string.IsNullOrEmpty(unitName)) return Singleton<GameProgress>.Instance.Data.VikingKillCounts.Values.Sum();

        int value;
        Singleton<GameProgress>.Instance.Data.VikingKillCounts.TryGetValue(unitName, out value);
        return value;
    }

    /// <summary>
    /// A ChapterIndex of 0 or less counts every chapter of the campaign whose last level is
    /// completed. A positive index counts the completed levels of that chapter, starting from its
    /// first level. It returns -1 when the campaign or chapter is missing in that branch.
    /// </summary>
    private static int CampaignChapterProgress(AchievementRule achievementRule)
    {
        // Use default 0 value when field is not set.
        if (achievementRule.ChapterIndex <= 0)
        {
            string campaignName = achievementRule.CampaignName;
            if (string.IsNullOrEmpty(campaignName)) return 0;

            CampaignRule campaignRule = Rules.Campaigns.TryGetValue(campaignName);
            if (campaignRule == null) return 0;

            return campaignRule.Chapters.Count(chapterRule => Levels.IsCompleted(chapterRule.LevelNames.Last()));
        }
        else
        {
            string campaignName = achievementRule.CampaignName;
            int chapterIndex = achievementRule.ChapterIndex;
            if (string.IsNullOrEmpty(campaignName)) return 0;

            CampaignRule campaignRule = Rules.Campaigns.TryGetValue(campaignName);
            if (campaignRule == null) return -1;

            CampaignChapterRule campaignChapter = campaignRule.Chapters.Find(chapter => chapter.Index == chapterIndex);
            if (campaignChapter == null) return -1;
            
            int completedLevels = 0;
            for (int i = 0; i < campaignChapter.LevelNames.Count; i++)
            {
                // Stops at the first incomplete level, so only an unbroken run counts. Example:
                // levels A, B, C with A and C done and B not done give 1.
                if (Levels.IsCompleted(campaignChapter.LevelNames[i]))
                {
                    completedLevels++;
                }
                else
                {
                    break;
                }
            }

            return completedLevels;
        }
    }

    public static int CampaignChapterStars(AchievementRule achievementRule, AchievementLevelRule levelRule)
    {
        CampaignRule campaignRule = Rules.Campaigns.TryGetValue(achievementRule.CampaignName);
        if (campaignRule == null)
        {
            Log.Error("Achievements", "Could not find campaignRule for '" + achievementRule.CampaignName + "'. Returning -1");
            return -1;
        }

        // A ChapterIndex of zero or more selects one chapter's stars; a negative index takes the
        // stars of the whole campaign.
        if (achievementRule.ChapterIndex >= 0)
        {
            foreach (CampaignChapterRule campaignChapterRule in campaignRule.Chapters)
            {
                if (campaignChapterRule.Index == achievementRule.ChapterIndex)
                {
                    return Levels.Stars(campaignChapterRule);
                }
            }

            Log.Error("Achievements", "Could not find campaignChapterRule for campaign '" + achievementRule.CampaignName + "' with chapterIndex " + achievementRule.ChapterIndex + ". Returning -1");
            return -1;
        }

        return Levels.Stars(campaignRule);
    }

    /// <summary>
    /// Does nothing unless a level is collectable. The request carries the collected level the
    /// client currently has.
    /// </summary>
    public void Collect(Achievement achievement, Action callback = null)
    {
        if (!achievement.Collectable) return;

        LoginServer.Execute("Achievements/Collect", new AchievementRequest
        {
            AchievementId = achievement.AchievementRule.Name,
            CollectedLevel = achievement.CollectedLevel
        },
            res => CollectCallback(res, achievement, callback)
        );
    }

    /// <summary>
    /// The response is only checked for null. The recompute uses whatever server record the
    /// achievement already holds, so the collected level changes only if that record changed
    /// elsewhere.
    /// </summary>
    private void CollectCallback(PlayerResponse res, Achievement achievement, Action callback)
    {
        if (res == null)
        {
            Log.ErrorNullRef("Achievements", "PlayerResponse", this);
            return;
        }

        UpdateAchievement(achievement);

        AnalyticsService.LogEvent("Achievement", "Name", achievement.AchievementRule.Name, "Level", achievement.CurrentLevel,
            "TotalPlayTime", Singleton<PlayTimeTracker>.Instance.TotalPlayTime, "WarchiefLevel", Warchief.WarchiefLevel);

        if (callback != null)
        {
            callback();
        }
    }

    private static void ReportAchievementToThirdParty(string achievementName, int achievementLevel)
    {
    }

    /// <summary>
    /// Comparer order: null entries or entries without a rule go last. Collectable achievements
    /// come first. The next rule puts x ahead when x still has uncollected levels while y is fully
    /// collected, and y ahead in the reverse case. Ties then sort by higher Progress and finally by
    /// ascending SortOrder.
    /// </summary>
    public static int SortAchievementStatus(Achievement x, Achievement y)
    {
        if (x == null || x.AchievementRule == null) return 1;
        if (y == null || y.AchievementRule == null) return -1;

        bool xCollectable = x.Collectable;
        bool yCollectable = y.Collectable;
        if (xCollectable && !yCollectable) return -1;
        if (!xCollectable && yCollectable) return 1;

        int xCollectedLevel = x.CollectedLevel;
        int yCollectedLevel = y.CollectedLevel;

        int xLevelCount = x.AchievementRule.Levels.Count;
        int yLevelCount = y.AchievementRule.Levels.Count;

        // Both flags compare against each rule's level count. When both or neither are fully
        // collected, the two flags stay false, and the comparison falls through to progress.
        bool xCollected = xCollectedLevel < xLevelCount && yCollectedLevel == yLevelCount;
        bool yCollected = xCollectedLevel == xLevelCount && yCollectedLevel < yLevelCount;
        if (xCollected) return -1;
        if (yCollected) return 1;

        // Sort descending by progress.
        if (x.Progress > y.Progress) return -1;
        if (x.Progress < y.Progress) return 1;

        return x.AchievementRule.SortOrder.CompareTo(y.AchievementRule.SortOrder);
    }

}
