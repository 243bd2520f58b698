/*
 * Routes the reward panel's calls to its currency counter and an optional XP label. UpdateLayout
 * resets the ticket count to 0 and shows Warchief.LastExperienceIncrease when xpCounter is
 * assigned. The reward label is shown only while the currency counter is active. The other methods
 * forward directly to the counter.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Brimedor
{
    public class LevelRewardPanel : BehaviourExt
    {
        [SerializeField]
        private CurrencyCountPanel currencyCounter;
        [SerializeField]
        private ContentPanel rewardLabel;
        [SerializeField]
        private IntLabel xpCounter;

        public void Initialize()
        {

        }

        public void CurrencyJumpToTargetValues()
        {
            currencyCounter.JumpToTargetValues();
        }

        public void UpdateLayout()
        {
            DbStageReward stageRewards = LoginServer.StageReward;
            currencyCounter.UpdateTickets(0);

            // xpCounter is optional; without it only the currency is shown.
            if (xpCounter != null)
            {
                xpCounter.Value = Warchief.LastExperienceIncrease;
            }

            rewardLabel.SetActive(currencyCounter.IsActive);
        }

        public void UpdateCurrencyCounters()
        {
            currencyCounter.Update();
        }

        public bool IsCurrencyCounterFinished()
        {
            return currencyCounter.Finished();
        }

        public void DeactivateCounters()
        {
            currencyCounter.DeactivateCounters();
        }

        public void JumpToTargetValues()
        {
            currencyCounter.JumpToTargetValues();
        }
    }
}
