/*
 * Drives the rush-stage HUD: a root panel toggled by Show and Hide, a timer panel, an optional
 * slider and a score panel, all wired in the inspector. StartStage shows the full time limit and a
 * zero score, UpdateTime and UpdateScore push live values, and EndStage hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;
namespace Brimedor
{
    public class VikingRushUI : Singleton<VikingRushUI>
    {
        [SerializeField]
        private GameObject RushUI;

        [SerializeField]
        private TimerPanel VikingRushTimer;

        [SerializeField]
        private Slider VikingRushTimerSlider;

        [SerializeField]
        private ScorePanel VikingRushScore;

        public void Hide()
        {
            RushUI.SetActive(false);
        }

        public void Show()
        {
            RushUI.SetActive(true);
        }

        public void StartStage(int timeLimit)
        {
            VikingRushTimer.UpdateDisplay(timeLimit);
            VikingRushScore.UpdateValue(0);
        }

        public void EndStage()
        {
            Hide();
        }

        public void UpdateTime(float currentTime, float maxTime)
        {
            VikingRushTimer.UpdateDisplay(currentTime);
            // The slider is optional; its maximum is reset on every call, so e.g. 15 of 60 seconds
            // fills a quarter of it.
            if (VikingRushTimerSlider == null)
                return;
            VikingRushTimerSlider.maxValue = maxTime;
            VikingRushTimerSlider.value = currentTime;
        }

        public void UpdateScore( int newScore )
        {
            VikingRushScore.UpdateValue(newScore);
        }
    }
}
