/*
 * Fills the bar that starts an upgrade. It shows the next level's duration, binds the currency
 * button to the upgrade and its click handler, and forwards tutorial arrows and the interactable
 * flag to that button.
 */
using System;
using TrollsModel.Rules;
using TrollsModel.TutorialRules;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Brimedor.Village.UI {
    [Serializable]
    public class UpgradeBarContent : ContentPanel {
        [SerializeField]
        private GameObject duration;

        [SerializeField]
        private Text durationText;

        [SerializeField]
        private CurrencyButtonContent button;

        public bool Interactable {
            get { return button.Interactable; }
            set { button.Interactable = value; }
        }

        public void UpdateLayout(Upgrade data, UpgradeLevelRule levelRule, UnityAction onUpgrade) {
            // The duration row hides when levelRule is null or UpgradeTime is 0 or less. The text
            // is still set, from 0 when there is no rule.
            duration.SetActive(levelRule != null && levelRule.UpgradeTime > 0);
            durationText.text = TimeFormat.ToString(levelRule != null ? levelRule.UpgradeTime : 0);
            button.UpdateButton(data);
            button.SetListener(onUpgrade);
        } 

        public void ShowArrowAtButton(Camera pointCamera, TutorialActionRule action, string textKey) {
            button.ShowTutorial(pointCamera, action, textKey);
        }
    }
}
