using System;
using System.Collections.Generic;

using TrollsModel.Rules;

using UnityEngine;

/// <summary>
/// Turns game events into experience points. Level wins, collected upgrades and collected
/// achievements each add the amount configured for that event type in the settings rules to
/// GameProgress.Experience, then raise ExperienceGained with that amount. Level is derived from the
/// stored total.
/// </summary>
public class Experience : MonoBehaviour
{
    public static event Action<int> ExperienceGained;

    /// <summary>
    /// Static handlers are subscribed in Start after removing any earlier subscription, so each
    /// event awards once however many instances start.
    /// </summary>
    private void Start()
    {
        Stage.LevelEndedEvent -= OnLevelEndedEvent;
        Upgrades.UpgradeCollected -= OnUpgradeCollected;
        Achievements.Collected -= OnAchievementCollected;
        Stage.LevelEndedEvent += OnLevelEndedEvent;
        Upgrades.UpgradeCollected += OnUpgradeCollected;
        Achievements.Collected += OnAchievementCollected;
    }

    public static int Level
    {
        get
        {
            // Equal to ceil((XP / 1000)^0.8): 0 XP is level 0, 1000 is level 1, 2000 gives about
            // 1.74 and rounds up to 2, and 5000 gives about 3.62 and rounds up to 4.
            return Mathf.CeilToInt(Mathf.Pow(GameProgress.Experience, 0.8f) / Mathf.Pow(1000, 0.8f));
        }
    }

    public static int XP
    {
        get
        {
            return GameProgress.Experience;
        }
    }

    private static void OnAchievementCollected(AchievementLevelRule achievementLevelRule)
    {
        GainExperience(ExperienceEventType.AchievementCollected);
    }

    private static void OnUpgradeCollected(Upgrade upgrade)
    {
        GainExperience(ExperienceEventType.UpgradeCollected);
    }

    private static void OnLevelEndedEvent(LevelRule levelDesc, LevelEndType levelEndType)
    {
        // Defeats and other end types award nothing.
        if (levelEndType == LevelEndType.Victory)
        {
            GainExperience(ExperienceEventType.LevelWon);
        }
    }

    private static void GainExperience(ExperienceEventType xpType)
    {
        SettingsRule settingsRule = Rules.Settings;

        if (settingsRule == null)
        {
            Log.ErrorNullRef("Experience", "settingsRule", null);
            return;
        }

        // Amounts come per event type from the settings rules; missing settings or table are
        // logged and award nothing.
        Dictionary<ExperienceEventType, int> dictionary = settingsRule.Experience;
        if (dictionary == null)
        {
            Log.ErrorNullRef("Experience", "dictionary", null);
            return;
        }

        int experience = dictionary.TryGetValue(xpType);
        GameProgress.Experience += experience;

        // Listeners receive the amount just added, not the new total.
        if (ExperienceGained != null)
        {
            ExperienceGained(experience);
        }
    }
}
