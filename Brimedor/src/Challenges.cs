/*
 * Builds the list of challenge campaigns once the rules load and tracks each one's progress and
 * lock state. Start waits for Rules.IsLoaded, then wraps each campaign of type Challenge in a
 * Challenge along with its level rules. AllChallenges stays null until Start finishes, so Get
 * needs Start to be done first.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using TrollsModel.Rules;
using UnityEngine;

public class Challenges : Singleton<Challenges>
{
    public class Challenge
    {
        public string NameLocalizationKey { get; private set; }

        public string DescLocalizationKey { get; private set; }

        public CampaignRule Campaign { get; private set; }
        public List<LevelRule> Stages { get; private set; }

        public int StageCount
        {
            get
            {
                return Stages.Count;
            }
        }

        public int CompletedCount
        {
            get
            {
                // Counts the stages that Levels.IsCompleted reports as done.
                return Stages.Count(Levels.IsCompleted);
            }
        }

        public float Progress
        {
            get
            {
                // A challenge with no stages counts as fully done. Otherwise 3 completed out of 4
                // stages gives 0.75.
                if (Stages.Count == 0)
                {
                    return 1;
                }

                return (float)CompletedCount / StageCount;
            }
        }

        private CampaignChapterRule chapter;

        public bool ComingSoon
        {
            get
            {
                return chapter != null && chapter.ComingSoon;
            }
        }

        /// <summary>
        /// The checks run in order. With no chapter, no stages, a first stage that is always
        /// unlocked, or no required upgrade, the challenge is unlocked. If the player does not own
        /// the required upgrade, it is locked. Otherwise it is locked while the upgrade's level is
        /// below the requirement, so a requirement of 3 with level 2 is locked.
        /// </summary>
        public bool IsLocked
        {
            get
            {
                if (chapter == null)
                {
                    return false;
                }

                if (Stages.Count == 0 || Stages[0].AlwaysUnlocked)
                {
                    return false;
                }

                if (string.IsNullOrEmpty(chapter.RequiresUpgrade))
                {
                    return false;
                }

                Upgrade requiredUpgrade = Singleton<Upgrades>.Instance.Upgrade(chapter.RequiresUpgrade);
                if (requiredUpgrade == null)
                {
                    return true;
                }

                return requiredUpgrade.Level < chapter.RequiresUpgradeLevel;
            }
        }

        public Challenge(string nameKey, string descKey, CampaignRule campaign, List<LevelRule> stages)
        {
            NameLocalizationKey = nameKey;
            DescLocalizationKey = descKey;
            Campaign = campaign;
            Stages = stages;

            // Only the campaign's first chapter is used for the coming-soon and lock checks. When
            // there are no chapters, chapter is null.
            chapter = Campaign.Chapters == null || campaign.Chapters.Count == 0 ? null : campaign.Chapters[0];
        }
    }

    public List<Challenge> AllChallenges { get; private set; }

    [UsedImplicitly]
    private IEnumerator Start()
    {
        while (!Rules.IsLoaded)
        {
            yield return null;
        }

        AllChallenges = new List<Challenge>();

        IEnumerable<KeyValuePair<string, CampaignRule>> campaigns = Rules.Campaigns.Where(campaign => campaign.Value.Type == LevelType.Challenge);

        foreach (KeyValuePair<string, CampaignRule> campaignPair in campaigns)
        {
            CampaignRule campaign = campaignPair.Value;

            string nameKey = campaign.NameLocalizationKey;
            string descKey = campaign.DescLocalizationKey;

            List<LevelRule> stages = Levels.GetAllRules(campaign.LevelNames);

            AllChallenges.Add(new Challenge(nameKey, descKey, campaign, stages));
        }
    }

    public Challenge Get(CampaignRule campaign)
    {
        // Matches challenges by campaign name, not by object identity.
        return AllChallenges.FindFirstOrDefault(c => c.Campaign.Name == campaign.Name);
    }
}
