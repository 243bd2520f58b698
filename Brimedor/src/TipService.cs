/*
 * Picks a localized tip to show, favouring tips the player has not seen yet and tips about
 * objectives failed in the current stage. Entries are filtered by type against the ad, progress
 * and stage-stats singletons, and the most recent picks are excluded. Each pick is recorded in
 * GameProgress's TipsViewed list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Polyglot;
using TrollsModel.Rules;
using UnityEngine;
using Random = UnityEngine.Random;

public class TipService : ServiceSingleton<TipService>
{
    public enum TipType
    {
        General,
        PotionDeprecated,
        Shop,
        ObjectiveFailed,
        NoSpellsUsed,
        Ads
    }

    [Serializable]
    public class TipEntry
    {
        public TipType Type;
        public string  Key;

        public string            RequiredRule;
        public int               RequiredLevelRule;
        public ObjectiveType FailedObjective;
    }

    [SerializeField]
    private List<TipEntry> tips;

    private readonly List<TipEntry> recentTips = new List<TipEntry>();

    public string GenerateTipLoc()
    {
        // Three passes in order: unseen failed-objective tips, then any unseen tip, then any
        // eligible tip. Viewed tips therefore return only after every eligible tip has been seen.
        var potentialTips = BuildPotentialTips(true, true);

        if (potentialTips.Count == 0)
        {
            potentialTips = BuildPotentialTips(true, false);
        }

        if (potentialTips.Count == 0)
        {
            potentialTips = BuildPotentialTips(false, false);
        }

        if (potentialTips.Count > 0)
        {
            var random = Random.Range(0, potentialTips.Count);

            var tip = potentialTips[random];

            recentTips.Add(tip);

            var key = tip.Key;

            if (!Singleton<GameProgress>.Instance.Data.TipsViewed.Contains(key))
            {
                Singleton<GameProgress>.Instance.Data.TipsViewed.Add(key);
            }

            // The list is trimmed after the add, so at most two picks stay excluded. After a third
            // pick the oldest one is dropped.
            if (recentTips.Count >= 3)
            {
                recentTips.RemoveAt(0);
            }

            // The key is looked up with a "Tip." prefix. An empty string is returned when no tip
            // qualifies in any pass.
            return Localization.Get("Tip." + key);
        }

        return string.Empty;
    }

    private List<TipEntry> BuildPotentialTips(bool ignoreViewed, bool onlyFailedObjectives)
    {
        var potentialTips = new List<TipEntry>();

        for (var i = 0; i < tips.Count; i++)
        {
            var tip = tips[i];

            if (ShouldAddTip(tip, onlyFailedObjectives))
            {
                AddTipEntry(potentialTips, tip, ignoreViewed);
            }
        }

        return potentialTips;
    }

    private bool ShouldAddTip(TipEntry entry, bool onlyFailedObjectives)
    {
        // In the failed-objective pass, every other tip type is rejected.
        if (onlyFailedObjectives && entry.Type != TipType.ObjectiveFailed)
        {
            return false;
        }

        switch (entry.Type)
        {
            case TipType.Ads:
                return Singleton<AdService>.HasInstance() && Singleton<AdService>.Instance.IsVideoAdAvailable();

            case TipType.Shop:
                return Singleton<GameProgress>.HasInstance();

            case TipType.ObjectiveFailed:
                // Matches when any failed objective of the stage has the entry's FailedObjective
                // type.
                return Singleton<StageStats>.HasInstance() && Singleton<StageStats>.Instance.FailedObjectives.Select(rule => rule.Type).Contains(entry.FailedObjective);

            case TipType.NoSpellsUsed:
                return Singleton<StageStats>.HasInstance() && !Singleton<StageStats>.Instance.IsSpellUsed();
        }

        // General and PotionDeprecated tips pass this type check whenever they are not excluded
        // above.
        return true;
    }

    private void AddTipEntry(ICollection<TipEntry> potentialTips, TipEntry entry, bool ignoreViewed)
    {
        // Without a loaded GameProgress no tip is offered, since the viewed list lives there.
        if (!Singleton<GameProgress>.HasInstance())
        {
            return;
        }

        if (!Singleton<GameProgress>.Instance.Loaded)
        {
            return;
        }

        // Only entries whose RequiredRule is null or empty are offered.
        if (!string.IsNullOrEmpty(entry.RequiredRule))
        {
            return;
        }

        if (recentTips.Contains(entry))
        {
            return;
        }

        if (ignoreViewed && Singleton<GameProgress>.Instance.Data.TipsViewed.Contains(entry.Key))
        {
            return;
        }

        potentialTips.Add(entry);
    }
}
