/*
 * Fills the league reward dialog with the player's tier, the tiers one step up and down, and the
 * gem rewards for that tier. Open chooses one tier index and hands it to the tier display, the
 * promotion and demotion toggles, and the reward text. The toggles and the rewards both read the
 * same Rules.Settings.League.Tiers list. The dialog's backdrop is the render texture that the UI
 * stack stores for the Scene state.
 */
using UnityEngine;
using System.Collections;
using Polyglot;
using UnityEngine.UI;
using TrollsModel.Rules;
using System.Collections.Generic;
using Brimedor;

namespace Brimedor.Leagues
{
    public class LeagueRewardPanel : StateDialogSingleton<LeagueRewardPanel>
    {
        public LeagueTierDisplay CurrentLeagueTierDisplay;
        public LeagueTierDisplay PromotedLeagueTierDisplay;
        public Text LeagueRewardTop10Text;
        public Text LeagueRewardOver10Text;
        public Text DailyRewardText;

        public GameObject PromotionDisplay;
        public GameObject CantPromoteFurtherDisplay;
        public GameObject UpgradeArrow;

        public GameObject DemotionDisplay;
        public GameObject CantDemoteFurtherDisplay;

        public LocalizedText DemotionWarningText;
        public LocalizedText DemotionTierText;

        protected override void Open()
        {
            base.Open();

            // The as cast leaves the backdrop null if the stored context is not a RenderTexture.
            dialogPanel.Background.texture = UIStack.Stack.GetContext(Scene.State) as RenderTexture;

            // The account's league group tier wins whenever a group exists; League.Tier is used
            // only when it is null.
            int leagueTier = Singleton<LoginServer>.Instance.Account.LeagueGroup != null ? Singleton<LoginServer>.Instance.Account.LeagueGroup.Tier : League.Tier;
            CurrentLeagueTierDisplay.UpdateTierDisplay(leagueTier);
            UpdatePromotionDemotionDisplays(leagueTier);
            UpdateRewards(leagueTier);
        }

        private void UpdateRewards(int leagueTier)
        {
            // The tier is used directly as a list index, so it must lie in 0..Tiers.Count-1.
            LeagueTierRule leagueTierRule = Rules.Settings.League.Tiers[leagueTier];

            List<int> rewards = leagueTierRule.GemRewards;

            LeagueRewardTop10Text.text = "x" + rewards[0];
            // Reads the last entry of the first half of GemRewards. With 20 rewards the index is
            // 20/2-1 = 9. The list needs at least two entries, because one entry gives index -1.
            LeagueRewardOver10Text.text = "x" + rewards[(rewards.Count / 2) - 1];
            DailyRewardText.text = "x" + leagueTierRule.DailyGemReward;
        }

        private void UpdatePromotionDemotionDisplays(int leagueTier)
        {
            List<LeagueTierRule> tiers = Rules.Settings.League.Tiers;

            // The last valid index is Count-1. At that tier the "promoted" display repeats the
            // current tier and the can't-promote marker is shown instead of the arrow.
            if (leagueTier >= tiers.Count - 1)//if current rank is at max rank 
            {
                PromotionDisplay.SetActive(false);
                UpgradeArrow.SetActive(false);
                CantPromoteFurtherDisplay.SetActive(true);
                PromotedLeagueTierDisplay.UpdateTierDisplay(leagueTier);
            }
            else
            {
                PromotionDisplay.SetActive(true);
                UpgradeArrow.SetActive(true);
                CantPromoteFurtherDisplay.SetActive(false);
                PromotedLeagueTierDisplay.UpdateTierDisplay(leagueTier + 1);
            }

            // Tier 0 is the floor, so no lower tier can be shown.
            if (leagueTier == 0)
            {
                DemotionDisplay.SetActive(false);
                CantDemoteFurtherDisplay.SetActive(true);
            }
            else
            {
                DemotionDisplay.SetActive(true);
                CantDemoteFurtherDisplay.SetActive(false);

                // Names the tier below; for example, tier 3 gives the key "LEAGUE_TIER_2".
                DemotionTierText.Key = "LEAGUE_TIER_" + (leagueTier - 1);
                // The parameter list survives between openings, so the code adds a parameter only
                // the first time and overwrites it afterwards. This keeps the list at one entry.
                // The key is assigned only after the parameter is in place.
                if(DemotionWarningText.Parameters.Count==0)
                    DemotionWarningText.AddParameter(0);
                else
                    DemotionWarningText.Parameters[0] = 0;

                DemotionWarningText.Key = "LEAGUE_DEMOTION_NOTICE";
            }
        }
    }


}
