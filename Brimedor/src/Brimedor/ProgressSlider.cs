/*
 * Drives a slider and its label from progress values. Every Update overload ends in Update(float,
 * string), which sets the slider when one is assigned and always writes the label. The int
 * overload turns a count and a maximum into a ratio with a count/max label, and the float overload
 * gives a percent label. The Update* helpers map achievements, challenges and campaigns onto these
 * overloads or hide the panel.
 */
namespace Brimedor
{
    using System;

    using static Achievements;

    using static Challenges;

    using JetBrains.Annotations;

    using TrollsModel.Rules;

    using UnityEngine;
    using UnityEngine.Events;
    using UnityEngine.UI;

    using Button = UnityEngine.UI.Button;

    [Serializable]
    public class ProgressSlider : ContentPanel
    {
        #region Fields

        [SerializeField]
        private Slider slider;

        [SerializeField]
        public Text text;

        private bool checkedForCompletion = true;

        #endregion

        #region Public Properties

        public float Value
        {
            get
            {
                return this.slider != null ? this.slider.value : 0f;
            }
        }
        #endregion

        #region Public Methods

        public void SetParent(Transform parent)
        {
            Transform t = this.Content.transform;
            // worldPositionStays is false, so the content keeps its local transform values under
            // the new parent before being moved to its origin.
            t.SetParent(parent, false);
            t.localPosition = Vector3.zero;
        }

        public void Update(float progress, string text)
        {
            if (this.slider != null)
            {
                this.slider.value = progress;
            }

            this.text.text = text;
        }

        public void Update(int count, int max)
        {
            // A zero maximum counts as complete: 0/0 gives 1 and the label "0/0", while 3 of 4
            // gives 0.75 and "3/4".
            var progress = max == 0 ? 1f : (float)count / max;
            Update(progress, $"{count}/{max}");
        }

        public void Update(float progress)
        {
            // The 0% format multiplies by 100 and rounds, so 0.756 shows as "76%".
            Update(progress, $"{progress:0%}");
        }

        #endregion

        public void UpdateAchievement(Achievement achievement)
        {
            this.Update(achievement.Progress, achievement.Count);
        }

        public void UpdateChallenge(Challenge challenge)
        {
            this.Update(challenge.CompletedCount, challenge.StageCount);
        }

        public void UpdateUpgrade(Upgrade upgrade)
        {
            this.SetActive(false);
        }

        public void UpdateCampaign(CampaignRule campaign)
        {
            this.SetActive(campaign != null);
            if (campaign == null)
            {
                return;
            }

            int stars = Levels.Stars(campaign);
            // Hidden for a null campaign or one with no stars yet; otherwise 7 of 30 stars gives
            // about 0.23 and the label "7/30".
            this.SetActive(stars > 0);
            if (stars > 0)
            {
                int totalStars = Levels.TotalStars(campaign);
                Update(stars, totalStars);
            }
        }
    }
}
