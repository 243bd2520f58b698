/*
 * Tracks the player's progress through levels, chapters and campaigns by reading rule data from
 * Rules and saved per-stage data from GameProgress. Finishing a level goes through Complete, which
 * records stars. On the first completion it then dispatches by level type to a handler that
 * unlocks the next levels, marks the save dirty and raises the static completion events.
 * Availability combines upgrade levels from Upgrades with whether a prior level has been
 * completed, and a collected upgrade can unlock a chapter's first level through the subscription
 * made in Initialize. The remaining statics build Level and Chapter snapshots, count stars,
 * resolve loot rules and format titles.
 */
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class Levels : Singleton<Levels>
{
    public static event System.Action<string> LevelCompleted;
    public static event System.Action<string> ChapterComplete;
    public static event System.Action<string> CampaignComplete;

    protected override void Initialize()
    {
        Upgrades.UpgradeCollected -= UnlockChapterThatRequiresUpgrade; // Prevent event from firing more than once
        Upgrades.UpgradeCollected += UnlockChapterThatRequiresUpgrade;
    }

    /// <summary>
    /// Handler for Upgrades.UpgradeCollected. It scans every chapter of every campaign for ones
    /// whose required upgrade is the collected one. Once that upgrade's level reaches the chapter's
    /// RequiresUpgradeLevel, it unlocks the chapter's first level if IsAvailable allows it.
    /// Example: a chapter requiring level 3 is skipped when the upgrade is collected at level 2 and
    /// handled on reaching 3. Unlock ignores names already unlocked, so repeated collections add no
    /// duplicates.
    /// </summary>
    void UnlockChapterThatRequiresUpgrade(Upgrade upgrade)
    {
        foreach (var campaign in Rules.Campaigns)
        {
            foreach (var chapter in campaign.Value.Chapters)
            {
                var upgradeChapter = Upgrades.Instance.Upgrade(chapter.RequiresUpgrade);
                // Chapters whose required upgrade resolves to a different upgrade than the one
                // just collected are skipped.
                if (upgradeChapter != upgrade)
                    continue;

                int level = upgradeChapter.Level;

                if (level >= chapter.RequiresUpgradeLevel && chapter.LevelNames != null && chapter.LevelNames.Count > 0)
                {
                    // Unlock first stage
                    var name = chapter.LevelNames[0];
                    var rule = GetRule(name);
                    // The first level must still be available by its own rules (always unlocked,
                    // no previous levels, or any previous level completed), so reaching the
                    // upgrade level alone is not enough.
                    if (IsAvailable(rule))
                        Unlock(name);
                }
            }
        }
    }

    /// <summary>
    /// A level flagged as a tutorial counts as one only until it has been completed with at least
    /// one star.
    /// </summary>
    public static bool IsTutorial(LevelRule levelRule)
    {
        return levelRule != null && levelRule.Tutorial && IsCompleted(levelRule) == false;
    }

    /// <summary>
    /// Returns a localization key describing the missing upgrade only while the chapter's required
    /// upgrade exists and is below the needed level. It returns null once the requirement is met,
    /// for an unknown upgrade, or for a type other than building, unit or spell.
    /// </summary>
    public static string GetChapterRequirementText(CampaignChapterRule chapter)
    {
        var upgrade = Upgrades.Instance.Upgrade(chapter.RequiresUpgrade);
        if (upgrade != null && upgrade.Level < chapter.RequiresUpgradeLevel)
        {
            switch (upgrade.Type)
            {
                case UpgradeType.Building:
                    return "CHAPTER_REQUIRE_BUILDING_X_AT_LEVEL_Y";
                case UpgradeType.Unit:
                    return "CHAPTER_REQUIRE_UNIT_X_AT_LEVEL_Y";
                case UpgradeType.Spell:
                    return "CHAPTER_REQUIRE_SPELL_X_AT_LEVEL_Y";
            }
        }

        return null;
    }

    /// <summary>
    /// When no campaign is passed, one is looked up from the chapter's CampaignName. The chapter is
    /// last when its index equals Count - 1, e.g. index 4 of 5 chapters.
    /// </summary>
    public static bool IsLastChapter(CampaignChapterRule chapter, CampaignRule campaign = null)
    {
        // try to find an active campaign
        if (campaign == null)
            campaign = GetCampaign(chapter);
        return campaign.Chapters.IndexOf(chapter) == campaign.Chapters.Count - 1;
    }

    /// <summary>
    /// Names not in the chapter log an error and count as not last. Otherwise, for a chapter of
    /// five levels, only the name at index 4 returns true.
    /// </summary>
    public static bool IsLastLevel(CampaignChapterRule chapter, string levelName)
    {
        if (!chapter.LevelNames.Contains(levelName))
        {
            Log.Error("Level", "LevelName was not a part of the chapter: " + chapter.Name);
            return false;
        }
        return chapter.LevelNames.IndexOf(levelName) == chapter.LevelNames.Count - 1;
    }

    /// <summary>
    /// Get a specified loot rule for a level or use a default one
    /// </summary>
    /// <param name="levelRule">levelrule with template information</param>
    /// <returns>LootRule</returns>
    public static LootRule FindLootRule(LevelRule levelRule)
    {
        // A non-empty Loot on the level's TemplateOverride wins outright. Otherwise the templates
        // are searched from last to first, so a later template's loot takes precedence. Example:
        // with templates [Base, Boss] where both set Loot, Boss's loot is used.
        var lootName = levelRule.TemplateOverride != null ? levelRule.TemplateOverride.Loot : null;
        if (string.IsNullOrEmpty(lootName))
        {
            for (int i = levelRule.Templates.Count - 1; i >= 0; i--)
            {
                var templateName = levelRule.Templates[i];
                var template = Rules.LevelTemplates.TryGetValue(templateName);
                // A missing template name is logged and skipped rather than ending the search.
                if (template == null)
                {
                    Log.Error("Level", "TemplateRule '" + templateName + "' not found.");
                    continue;
                }
                if (string.IsNullOrEmpty(template.Loot))
                {
                    continue;
                }
                lootName = template.Loot;
                break;
            }
        }

        // No loot name anywhere means the level has no loot, returned as null without an error. A
        // name that is set but has no rule in Rules.Loot is logged.
        if (string.IsNullOrEmpty(lootName))
            return null;

        var loot = Rules.Loot.TryGetValue(lootName);
        if (loot != null)
            return loot;

        Log.Error("Level", "Failed to find loot rule named " + lootName);
        return null;
    }
    /// <summary>
    /// Get a specified shardloot rule for a level
    /// </summary>
    /// <param name="levelRule">levelrule with template information</param>
    /// <returns>ShardLootRule</returns>
    public static ShardLootRule FindShardLootRule(LevelRule levelRule)
    {
        // Same lookup order as FindLootRule, but on the ShardLoot fields and the Rules.ShardLoot
        // table: the override first, then templates from last to first, and null when no name is
        // found.
        var lootName = levelRule.TemplateOverride != null ? levelRule.TemplateOverride.ShardLoot : null;
        if (string.IsNullOrEmpty(lootName))
        {
            for (int i = levelRule.Templates.Count - 1; i >= 0; i--)
            {
                var templateName = levelRule.Templates[i];
                var template = Rules.LevelTemplates.TryGetValue(templateName);
                if (template == null)
                {
                    Log.Error("Level", "TemplateRule '" + templateName + "' not found.");
                    continue;
                }
                if (string.IsNullOrEmpty(template.ShardLoot))
                {
                    continue;
                }
                lootName = template.ShardLoot;
                break;
            }
        }

        if (string.IsNullOrEmpty(lootName))
            return null;

        var loot = Rules.ShardLoot.TryGetValue(lootName);
        if (loot != null)
            return loot;

        Log.Error("Level", "Failed to find shard loot rule named " + lootName);
        return null;
    }

    /// <summary>
    /// A chapter is completed when each of its levels has a saved stage with stars. Level names
    /// without a rule are logged and skipped, so an empty chapter, or one whose names are all
    /// unknown, counts as completed.
    /// </summary>
    public static bool IsCompleted(CampaignChapterRule chapter)
    {
        foreach (string levelName in chapter.LevelNames)
        {
            var levelRule = Rules.Levels.TryGetValue(levelName);
            if (levelRule == null)
            {
                Log.Error("Level", "Failed to find level rule named: " + levelName);
                continue;
            }
            var level = GetLevel(Rules.Levels.TryGetValue(levelName));
            if (!level.Completed)
                return false;
        }
        return true;
    }

    /// <summary>
    /// Golden requires every known level to be completed with more than two stars. As with
    /// IsCompleted, unknown names are skipped and an empty chapter returns true.
    /// </summary>
    public static bool IsGolden(CampaignChapterRule chapter)
    {
        foreach (string levelName in chapter.LevelNames)
        {
            var levelRule = Rules.Levels.TryGetValue(levelName);
            if (levelRule == null)
            {
                Log.Error("Level", "Failed to find level rule named: " + levelName);
                continue;
            }
            var level = GetLevel(levelRule);
            if (!level.Golden)
                return false;
        }
        return true;
    }

    /// <summary>
    /// Completion is read from saved stars, not from whether a stage entry exists.
    /// IncrementAttempts creates entries with zero stars, and those stay not completed until a star
    /// is recorded.
    /// </summary>
    public static bool IsCompleted(string levelName)
    {
        if (string.IsNullOrEmpty(levelName)) return false;
        var stage = GameProgress.Instance.Data.Stages.TryGetValue(levelName);
        return stage != null && stage.Stars > 0;
    }

    public static bool IsCompleted(LevelRule level)
    {
        return level != null && IsCompleted(level.Name);
    }

    /// <summary>
    /// True while the name sits in the saved LevelsUnlocked list. CompleteUnlock removes it, after
    /// which this returns false, while IsAvailable is unaffected.
    /// </summary>
    static bool IsUnlocked(LevelRule level)
    {
        return level != null && GameProgress.Instance.Data.LevelsUnlocked.Contains(level.Name);
    }

    /// <summary>
    /// Availability needs no unlock entry. It holds when the rule is flagged always unlocked, has
    /// no previous levels, or has at least one previous level with stars.
    /// </summary>
    static bool IsAvailable(LevelRule level)
    {
        if (level.AlwaysUnlocked)
        {
            return true;
        }
        if (level.PrevLevels == null || level.PrevLevels.Count == 0)
        {
            return true;
        }

        // Key points: we're using an ||, so if ANY level is complete, this level is available
        for (int i = 0; i < level.PrevLevels.Count; i++)
        {
            string levelName = level.PrevLevels[i];
            if (IsCompleted(levelName))
                return true;
        }
        return false;
    }
#region Player Path

    public static bool IsCampaignLevel(LevelRule level)
    {
        return level != null && level.Type == LevelType.Campaign;
    }

    /// <summary>
    /// Removes the level from the unlocked list and refreshes the current stage in GameProgress. A
    /// later Unlock of the same name can add it again, because the duplicate check looks only at
    /// that list.
    /// </summary>
    public static void CompleteUnlock(LevelRule level)
    {
        GameProgress.Instance.Data.LevelsUnlocked.Remove(level.Name);
        GameProgress.UpdateCurrentStage(level);
    }

    /// <summary>
    /// Adds the name to the saved unlocked list and updates the current stage; empty names are
    /// logged and ignored. This does not mark the save dirty; the completion handlers call SetDirty
    /// after their unlocks.
    /// </summary>
    static void Unlock(string levelName)
    {
        if (string.IsNullOrEmpty(levelName))
        {
            Log.ErrorNullRef("Level", "levelName");
            return;
        }

        // Prevent this levelName from being unlocked more than once
        if (GameProgress.Instance.Data.LevelsUnlocked.Contains(levelName))
            return;

        GameProgress.Instance.Data.LevelsUnlocked.Add(levelName);
        GameProgress.UpdateCurrentStage(GetRule(levelName));
    }

    /// <summary>
    /// Entry point for finishing a level with a star count. Stars are always recorded, but the
    /// type-specific handler and its events run only when the level had no stars before this call.
    /// </summary>
    public static void Complete(string levelName, int stars)
    {
        LevelRule rule = GetRule(levelName);
        if (rule == null)
        {
            Log.ErrorNullRef("Level", "Level from " + levelName, Instance);
            return;
        }

        // First time player has completed this level?
        bool firstTimeCompleted = Levels.IsCompleted(rule) == false;

        // Stars are stored only after firstTimeCompleted has been read; in the other order, the
        // new stars would make every completion look like a repeat. A call with zero stars leaves
        // the level not completed, so a later call runs the handlers again.
        UpdateStars(levelName, stars);
        if (!firstTimeCompleted)
            return;

        // Campaign, challenge and timed-content levels unlock their next levels, while tutorial
        // and league levels only raise LevelCompleted. Any other type is logged and nothing is
        // raised.
        switch (rule.Type)
        {
            case LevelType.Campaign:
                CompleteCampaignLevel(rule);
                break;

            case LevelType.UnitTutorial:
                CompleteTutorialLevel(rule);
                break;
            case LevelType.League:
                CompleteLeagueLevel(rule);
                break;
            case LevelType.Challenge:
                CompleteChallengeLevel(rule);
                break;
            case LevelType.TimedContent:
                CompleteTimedContentLevel(rule);
                break;

            default:
                Log.Error("Level", "Could not complete level - did not recognise type: " + System.Enum.GetName(typeof(LevelType), rule.Type));
                break;
        }
    }

    /// <summary>
    /// Raises only LevelCompleted. No levels are unlocked and the save is not marked dirty here,
    /// though UpdateStars has already done so if the stars changed.
    /// </summary>
    static void CompleteTutorialLevel(LevelRule level)
    {
        if (LevelCompleted != null)
            LevelCompleted(level.Name);
    }

    /// <summary>
    /// Same as the tutorial handler: a league completion only raises LevelCompleted.
    /// </summary>
    static void CompleteLeagueLevel(LevelRule level)
    {
        if (LevelCompleted != null)
            LevelCompleted(level.Name);
    }
#endregion

#region Data

    /// <summary>
    /// Creates the stage entry with one attempt if none exists, otherwise increments it, and marks
    /// the save dirty either way.
    /// </summary>
    public static void IncrementAttempts(string levelName)
    {
        var stageData = GameProgress.Instance.Data.Stages.TryGetValue(levelName);
        if (stageData != null)
        {
            stageData.Attempts++;
        }
        else
        {
            GameProgress.Instance.Data.Stages[levelName] = new StageData { Attempts = 1 };
        }
        GameProgress.Instance.SetDirty();
    }
    public static int Attempts(string levelName)
    {
        var stageData = GameProgress.Instance.Data.Stages.TryGetValue(levelName);
        return stageData != null ? stageData.Attempts : 0;
    }

    /// <summary>
    /// Keeps the best result. A new entry starts at one attempt with the given stars, and an
    /// existing entry only rises. Example: stored 2, new 1 leaves 2; new 3 stores 3. The save is
    /// marked dirty only when something changed.
    /// </summary>
    static void UpdateStars(string levelName, int stars)
    {
        var stageData = GameProgress.Instance.Data.Stages.TryGetValue(levelName);
        if (stageData == null)
        {
            GameProgress.Instance.Data.Stages[levelName] = new StageData { Attempts = 1, Stars = stars };
            GameProgress.Instance.SetDirty();
        }
        else if (stars > stageData.Stars)
        {
            stageData.Stars = stars;
            GameProgress.Instance.SetDirty();
        }
    }

    /// <summary>
    /// Saved stars for one level, or 0 when it has no stage entry yet.
    /// </summary>
    static int Stars(LevelRule rule)
    {
        string key = rule.Name;
        var stageData = GameProgress.Instance.Data.Stages.TryGetValue(key);
        return stageData != null ? stageData.Stars : 0;
    }

    /// <summary>
    /// StageInCampaign yields a saved stage's stars only when its level's GroupName matches this
    /// campaign, so stages from other campaigns or without a rule contribute 0.
    /// </summary>
    public static int Stars(CampaignRule rule)
    {
        return GameProgress.Instance.Data.Stages.FindSum(kv => StageInCampaign(rule, kv));
    }

    /// <summary>
    /// Like the campaign overload, but a stage contributes only when its level name is listed in
    /// this chapter.
    /// </summary>
    public static int Stars(CampaignChapterRule rule)
    {
        return GameProgress.Instance.Data.Stages.FindSum(kv => StageInChapter(rule, kv));
    }

    /// <summary>
    /// The maximum is three stars per level, e.g. a campaign listing 20 levels gives 60.
    /// </summary>
    public static int TotalStars(CampaignRule rule)
    {
        return rule.LevelNames.Count * 3;
    }

    /// <summary>
    /// Returns the stage's stars when the level rule exists and its GroupName equals the campaign
    /// name, otherwise 0.
    /// </summary>
    static int StageInCampaign(CampaignRule rule, KeyValuePair<string, StageData> kvStage)
    {
        StageData stageData = kvStage.Value;

        LevelRule levelRule = Rules.Levels.TryGetValue(kvStage.Key);
        return (levelRule != null && stageData != null && rule != null && levelRule.GroupName == rule.Name)
            ? stageData.Stars
            : 0;
    }

    /// <summary>
    /// Walks the chapter's level names and returns the stage's stars on the first name equal to the
    /// stage's level rule name. An unknown level, or a name not in the chapter, gives 0.
    /// </summary>
    static int StageInChapter(CampaignChapterRule rule, KeyValuePair<string, StageData> kvStage)
    {
        if (rule == null)
        {
            Log.Error("Levels", "Rule parsed into StageInChapter is null");
            return 0;
        }
        StageData stageData = kvStage.Value;

        LevelRule levelRule = Rules.Levels.TryGetValue(kvStage.Key);
        foreach (var levelName in rule.LevelNames)
        {
            if (levelRule != null && stageData != null && levelRule.Name == levelName)
                return stageData.Stars;
        }

        return 0;
    }
#endregion

#region Completion
    /// <summary>
    /// Unlocks each listed next level, then checks whether this was the chapter's last level and
    /// the chapter was its campaign's last. After marking the save dirty, it raises LevelCompleted,
    /// then ChapterComplete, then CampaignComplete, so listeners see them in that order.
    /// </summary>
    static void CompleteCampaignLevel(LevelRule level)
    {
        bool chapterFinished = false;
        bool campaignFinished = false;

        string levelName = level.Name;
        var chapter = GetCampaignChapter(level);

        // Unlock the stage after completing this one
        if (level.NextLevels != null)
        {
            for (int i = 0; i < level.NextLevels.Count; i++)
            {
                Unlock(level.NextLevels[i]);
            }
        }

        // Mark the chapter (and campaign) as finished, if this was the final level
        if (IsLastLevel(chapter, levelName))
        {
            // Only this level's position in the chapter is checked, not whether the chapter's
            // other levels are completed.
            chapterFinished = true;

            if (IsLastChapter(chapter))
            {
                campaignFinished = true;
            }
        }

        GameProgress.Instance.SetDirty();

        if (LevelCompleted != null)
            LevelCompleted(levelName);
        if (chapterFinished && ChapterComplete != null)
            ChapterComplete(chapter.Name);
        // The campaign event carries the level's GroupName, which is the campaign name GetCampaign
        // looks up.
        if (campaignFinished && CampaignComplete != null)
            CampaignComplete(level.GroupName);
    }

    /// <summary>
    /// Unlocks the next levels, marks the save dirty and raises LevelCompleted. Chapter and
    /// campaign events are never raised for challenge levels.
    /// </summary>
    static void CompleteChallengeLevel(LevelRule level)
    {
        string levelName = level.Name;
        
        if (level.NextLevels != null)
        {
            for (int i = 0; i < level.NextLevels.Count; i++)
            {
                Unlock(level.NextLevels[i]);
            }
        }

        GameProgress.Instance.SetDirty();

        if (LevelCompleted != null)
            LevelCompleted(levelName);
    }

    /// <summary>
    /// Same steps as the challenge handler, applied to timed-content levels.
    /// </summary>
    static void CompleteTimedContentLevel(LevelRule level)
    {
        string levelName = level.Name;

        if (level.NextLevels != null)
        {
            for (int i = 0; i < level.NextLevels.Count; i++)
            {
                Unlock(level.NextLevels[i]);
            }
        }

        GameProgress.Instance.SetDirty();

        if (LevelCompleted != null)
            LevelCompleted(levelName);
    }
#endregion

    /// <summary>
    /// Returns null for names with no rule; Complete checks for that before going on.
    /// </summary>
    public static LevelRule GetRule(string levelName)
    {
        var level = Rules.Levels.TryGetValue(levelName);
        return level;
    }

    /// <summary>
    /// Returns all the level rules from the given names  (missing/invalid names excluded)
    /// </summary>
    public static List<LevelRule> GetAllRules(List<string> levelNames)
    {
        // Keeps the input order and drops names without a rule, logging each one.
        var levels = new List<LevelRule>();
        for (int i = 0; i < levelNames.Count; i++)
        {
            var level = Rules.Levels.TryGetValue(levelNames[i]);
            if (level != null)
                levels.Add(level);
            else
                Log.Error("Level", "No level rule exists with the name: " + levelNames[i]);
        }

        return levels;
    }

    /// <summary>
    /// Builds a snapshot: Complete and Golden are computed once here and do not follow later
    /// progress.
    /// </summary>
    public static Chapter GetChapter(CampaignChapterRule rule)
    {
        return new Chapter
        {
            CampaignChapterRule = rule,
            Complete = IsCompleted(rule),
            Golden = IsGolden(rule),
        };
    }

    /// <summary>
    /// Completed and Stars are captured at creation, while the Level's Available and Unlocked
    /// properties are recomputed on each read.
    /// </summary>
    public static Level GetLevel(LevelRule rule)
    {
        return new Level
        {
            LevelRule = rule,
            Completed = IsCompleted(rule),
            Stars = Stars(rule),
        };
    }

    /// <summary>
    /// With no list given, builds a Level for every rule in Rules.Levels, in the dictionary's
    /// enumeration order. Each entry is built the same way as in GetLevel.
    /// </summary>
    public static List<Level> AllLevels(List<LevelRule> levelRules = null)
    {
        if (levelRules == null)
        {
            // Consider all levels
            levelRules = Rules.Levels.Values.ToList();
        }

        var list = new List<Level>();
        for (int i = 0; i < levelRules.Count; i++)
        {
            var rule = levelRules[i];
            list.Add(new Level
            {
                LevelRule = rule,
                Completed = IsCompleted(rule),
                Stars = Stars(rule),
            });
        }
        return list;
    }


    /// <summary>
    /// Like IsCompleted for a chapter, but without the unknown-name check and its logging: each
    /// name goes straight to GetRule and GetLevel.
    /// </summary>
    public static bool IsChapterCompleted(CampaignChapterRule chapterRule)
    {
        foreach (var levelName in chapterRule.LevelNames)
        {
            var levelRule = GetRule(levelName);
            var level = GetLevel(levelRule);
            if (!level.Completed)
                return false;
        }
        return true;
    }

    /// <summary>
    /// Returns null when the chapter names no campaign, when the campaign is not found (logged), or
    /// when the following chapter is marked ComingSoon.
    /// </summary>
    public static CampaignChapterRule GetNext(CampaignChapterRule chapter)
    {
        if (string.IsNullOrEmpty(chapter.CampaignName))
            return null;
        CampaignRule campaign;
        if (Rules.Campaigns.TryGetValue(chapter.CampaignName, out campaign))
        {
            var nextChapter = campaign.NextChapter(chapter);
            if (nextChapter != null && nextChapter.ComingSoon)
            {
                return null;
            }
            return nextChapter;
        }
        else
        {
            Log.Error("Level", " could not find campaign for chapter: " + chapter.CampaignName);
        }

        return null;
    }

    /// <summary>
    /// Mirror of GetNext using the campaign's PreviousChapter, with the same ComingSoon and
    /// missing-campaign rules.
    /// </summary>
    public static CampaignChapterRule GetPrevious(CampaignChapterRule chapter)
    {
        if (string.IsNullOrEmpty(chapter.CampaignName))
            return null;
        CampaignRule campaign;
        if (Rules.Campaigns.TryGetValue(chapter.CampaignName, out campaign))
        {
            var nextChapter = campaign.PreviousChapter(chapter);
            if (nextChapter != null && nextChapter.ComingSoon)
            {
                return null;
            }

            return nextChapter;
        }
        else
        {
            Log.Error("Level", " could not find campaign for chapter: " + chapter.CampaignName);
        }

        return null;
    }

    /// <summary>
    /// Resolves a container's level names to rules in order and silently skips unknown names. A
    /// null container or name list gives an empty list.
    /// </summary>
    public static List<LevelRule> GetCampaignLevelRules<T>(T levelContainer) where T : class, ILevelContainer, INamedRule
    {
        var campaignLevels = new List<LevelRule>();
        if (levelContainer == null || levelContainer.LevelNames == null)
            return campaignLevels;
        for (int i = 0; i < levelContainer.LevelNames.Count; i++)
        {
            LevelRule rule;
            if (Rules.Levels.TryGetValue(levelContainer.LevelNames[i], out rule))
            {
                campaignLevels.Add(rule);
            }
        }
        return campaignLevels;
    }

    /// <summary>
    /// Linear search returning the first rule whose Name equals the given name. An empty name, an
    /// empty list or no match is logged and yields null.
    /// </summary>
    static T FindRuleByName<T>(IList<T> rules, string name) where T : class, INamedRule, ILevelContainer
    {
        if (string.IsNullOrEmpty(name))
        {
            Log.Error("Level", "No rule name was null/empty '" + typeof(T) + "'");
            return null;
        }
        if (rules == null || rules.Count == 0)
        {
            Log.ErrorNullRef("Level", "No rules found for '" + typeof(T) + "'");
            return null;
        }
        for (int i = 0; i < rules.Count; i++)
        {
            if (rules[i].Name == name)
            {
                return rules[i];
            }
        }
        Log.Error("Level", "No matching rule found for '" + typeof(T) + "' with name " + name);
        return null;
    }

    /// <summary>
    /// A level maps to its campaign through GroupName. A null level is logged, while an empty
    /// GroupName returns null quietly.
    /// </summary>
    public static CampaignRule GetCampaign(LevelRule level)
    {
        if (level == null)
        {
            Log.ErrorNullRef("Level", "level");
            return null;
        }

        // All levels should have a campaign group doe
        if (string.IsNullOrEmpty(level.GroupName))
            return null;

        return CampaignRule(level.GroupName);
    }

    public static CampaignRule GetCampaign(CampaignChapterRule chapter)
    {
        return CampaignRule(chapter.CampaignName);
    }

    /// <summary>
    /// Logs an error and returns null when the Rules singleton does not exist, has not finished
    /// loading, or has no campaign by that name.
    /// </summary>
    static CampaignRule CampaignRule(string campaignName)
    {
        CampaignRule rule;
        if (Rules.HasInstance() && Rules.IsLoaded && Rules.Campaigns.TryGetValue(campaignName, out rule))
            return rule;

        // If this error is showing, it means the name of the campaign is not correct.
        Log.Error("Level", "Could not load campaign named: " + campaignName);
        return null;
    }

    /// <summary>
    /// A campaign is available when its first chapter is, so that chapter's upgrade requirement and
    /// its first level's availability decide it.
    /// </summary>
    public static bool IsCampaignAvailable(CampaignRule rule)
    {
        if (rule == null)
        {
            return false;
        }

        var firstChapter = rule.Chapters[0];
        if (firstChapter == null)
        {
            return false;
        }

        return IsCampaignChapterAvailable(firstChapter);
    }

    /// <summary>
    /// Both the chapter's upgrade requirement and the availability of its first level must hold.
    /// </summary>
    public static bool IsCampaignChapterAvailable(CampaignChapterRule chapter)
    {
        return HasRequiredUpgrade(chapter) && HasRequiredCampaignProgress(chapter);
    }

    /// <summary>
    /// No required upgrade means no restriction. Otherwise the Upgrades singleton must exist and
    /// the named upgrade must be at or above RequiresUpgradeLevel: level 3 passes a requirement of
    /// 3 and level 2 fails. An unknown upgrade name is logged and fails.
    /// </summary>
    static bool HasRequiredUpgrade(CampaignChapterRule chapter)
    {
        if (chapter == null)
        {
            Log.Error("Level", "Campaign Chapter Rule was null");
            return false;
        }

        if (string.IsNullOrEmpty(chapter.RequiresUpgrade))
        {
            return true;
        }

        if (!Upgrades.HasInstance())
        {
            Log.Error("Level", "Upgrades is not available. Are startup scripts initialised?");
            return false;
        }

        var upgrade = Upgrades.Instance.Upgrade(chapter.RequiresUpgrade);
        if (upgrade != null)
        {
            int level = upgrade.Level;
            if (level < chapter.RequiresUpgradeLevel)
            {
                return false;
            }

            return true;
        }
        else
        {
            Log.Error("Level", "Required upgrade for chapter '" + chapter.Name + "' does is not a valid upgrade: '" + chapter.RequiresUpgrade + "'");
        }
        return false;
    }

    /// <summary>
    /// Campaign progress is judged by the chapter's first level alone, using IsAvailable.
    /// </summary>
    static bool HasRequiredCampaignProgress(CampaignChapterRule chapter)
    {
        if (chapter == null)
            return false;

        return IsAvailable(GetRule(chapter.LevelNames[0]));
    }

    /// <summary>
    /// Finds the campaign from the level's GroupName, then the chapter inside it whose Name matches
    /// the level's SubGroupName. A failure at either step is logged and gives null.
    /// </summary>
    public static CampaignChapterRule GetCampaignChapter(LevelRule level)
    {
        if (level == null)
        {
            Log.Error("Level", "No levelrule specified");
            return null;
        }
        var campaign = GetCampaign(level);
        if (campaign == null)
        {
            Log.Error("Level", "Failed to find campaign rule for level " + level.Name);
            return null;
        }
        var chapter = FindRuleByName(campaign.Chapters, level.SubGroupName);
        return chapter;
    }

    /// <summary>
    /// Fills the localized title text according to level type. Campaign and timed-content levels
    /// show their chapter's localized name, and challenge levels their campaign's, each with the
    /// 1-based position in the chapter. The level at index 2 shows stage 3, and a level missing
    /// from the list shows 0.
    /// </summary>
    public static void UpdateLevelTitle(LevelRule levelRule, Polyglot.LocalizedText text)
    {
        if (levelRule == null)
        {
            Log.ErrorNullRef("Level", "Could not update title of level as the LevelRule is null");
            return;
        }

        switch (levelRule.Type)
        {
            case LevelType.Campaign:
            case LevelType.TimedContent:
                {
                    if (!string.IsNullOrEmpty(levelRule.GroupName))
                    {
                        var chapter = GetCampaignChapter(levelRule);
                        if (chapter != null)
                        {
                            int levelIndex = chapter.LevelNames.IndexOf(levelRule.Name);
                            string chapterName = Polyglot.Localization.Get(chapter.NameLocalizationKey);
                            text.UpdateLayout("CHAPTER_NAME_AND_STAGE_NUMBER",
                                                    chapterName, (levelIndex + 1));
                        }
                    }

                }
                break;
            case LevelType.Challenge:
                {
                    if (!string.IsNullOrEmpty(levelRule.GroupName))
                    {
                        var campaign = GetCampaign(levelRule);
                        if (campaign != null)
                        {
                            var chapter = GetCampaignChapter(levelRule);
                            if (chapter != null)
                            {
                                int levelIndex = chapter.LevelNames.IndexOf(levelRule.Name);
                                string campaignName = Polyglot.Localization.Get(campaign.NameLocalizationKey);
                                text.UpdateLayout("CHAPTER_NAME_AND_STAGE_NUMBER",
                                                    campaignName, (levelIndex + 1));
                            }
                        }
                    }
                }
                break;
            case LevelType.League:
                {
                    // The league number is one more than the count of previous levels, e.g. two
                    // previous levels show league 3.
                    text.UpdateLayout("LEAGUE_TITLE", levelRule.PrevLevels.Count + 1);
                }
                break;
            case LevelType.Debug:
                {
                    text.UpdateLayout("DEBUG_TITLE", 0);
                }
                break;
            default:
                Log.Error("Level", "Unsupported level type");
                break;
        }
    }

    /// <summary>
    /// Convenience overload that loads from the generated level's background rule.
    /// </summary>
    public static Sprite LoadBackground(GeneratedLevel level, string spriteName)
    {
        return LoadBackground(level.Background, spriteName);
    }

    /// <summary>
    /// Loads every sprite under the Resources path formed from "Campaigns/" and the rule's Sprite,
    /// then picks the first whose name matches; no match gives null.
    /// </summary>
    public static Sprite LoadBackground(LevelBackgroundRule backgroundRule, string spriteName)
    {
        var resourcePath = "Campaigns/" + backgroundRule.Sprite;
        var sprites = Resources.LoadAll<Sprite>(resourcePath);
        var sprite = sprites.FindFirstOrDefault(s => s.name == spriteName);
        return sprite;
    }

    /// <summary>
    /// Counts the completed levels at the start of the "Forest" campaign's level list, stopping at
    /// the first one not completed. Example: with levels 1, 2 and 4 completed, the result is 2. If
    /// that campaign cannot be loaded, the list is empty and the result is 0.
    /// </summary>
    public static int ForestProgress
    {
        get
        {
            var campaignRule = CampaignRule("Forest");
            var levels = new List<string>();
            if (campaignRule != null)
            {
                levels = campaignRule.LevelNames;
            }
            var i = 0;
            for (; i < levels.Count; i++)
            {
                var name = levels[i];
                if (!IsCompleted(name))
                {
                    break;
                }
            }
            return i;
        }
    }

    /// <summary>
    /// Snapshot of a chapter's state produced by GetChapter; its flags are plain values and are not
    /// refreshed.
    /// </summary>
    public class Chapter
    {
        public CampaignChapterRule CampaignChapterRule { get; set; }

        public bool Complete { get; set; }
        public bool Golden { get; set; }
    }

    /// <summary>
    /// Per-level view: LevelRule, Completed and Stars are set by whoever creates it, while
    /// Available and Unlocked query the current saved progress on each read.
    /// </summary>
    public class Level
    {
        public LevelRule LevelRule { get; set; }

        public bool Available { get { return IsAvailable(LevelRule); } }

        public bool Completed { get; set; }

        public bool Unlocked { get { return IsUnlocked(LevelRule); } }

        public int Stars { get; set; }

        /// <summary>
        /// Golden means completed with more than two stars, which is the full three per level
        /// counted by TotalStars.
        /// </summary>
        public bool Golden { get { return Completed && Stars > 2; } }
    }
}
