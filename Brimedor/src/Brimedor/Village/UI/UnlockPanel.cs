/*
 * Drives the panel for a locked building. It fills the shared entity panel with the upgrade's
 * unlock title and description at level 1. It then decides whether the player sees the bar that
 * starts the upgrade or the bar that shows what is still required. StartUpgradeInternal disables
 * the close and upgrade buttons, and the next Initialize enables them again. DoAction lets the
 * tutorial point an arrow at the upgrade button.
 */
using System.Collections;
using Brimedor.Tutorial;
using TrollsModel.Rules;
using TrollsModel.TutorialRules;
using UnityEngine;

namespace Brimedor.Village.UI {
    public class UnlockPanel : EntityPanel<UnlockPanel> {
        [SerializeField]
        private Camera uiCamera;

        [State("Brimedor", null)]
        [SerializeField]
        private UpgradeBarContent upgradeBar;

        [SerializeField]
        private ShowRequiredBarContent requiredBar;

        [SerializeField]
        private StatsPanel stats;

        [SerializeField]
        private SkillsPanel skills;

        /// <summary>
        /// The buttons are disabled before the base class starts the upgrade, so neither can be
        /// pressed while it starts. Initialize calls Interactable(true) to restore them.
        /// </summary>
        protected override void StartUpgradeInternal() {
            Interactable(false);
            base.StartUpgradeInternal();
        }

        /// <summary>
        /// CloseButton is null-checked and skipped when absent; the upgrade bar is always toggled.
        /// </summary>
        private void Interactable(bool interactable) {
            if (CloseButton != null) {
                CloseButton.Interactable = interactable;
            }

            upgradeBar.Interactable = interactable;
        }

        /// <summary>
        /// Only StartUpgrade actions are expected here. Other ids are logged as errors and ignored,
        /// and a StartUpgrade aimed at another entity is ignored silently.
        /// </summary>
        public override void DoAction(TrollsModel.TutorialRules.TutorialRule tutorial, TutorialActionRule action) {
            if (action.Id != ActionId.StartUpgrade) {
                Log.ErrorNullRef("UnlockPanel", "Upgrade is not StartUpgrade but " + action.Id, null);
                return;
            }

            if (action.Entity != UpgradeRule.Name) {
                return;
            }

            // Passes uiCamera and the tutorial's text key on to the upgrade button.
            upgradeBar.ShowArrowAtButton(uiCamera, action, tutorial.TextLocalizationKey);
        }

        protected override void Initialize(UpgradeEntity upgrade) {
            if (upgrade == null) {
                Log.ErrorNullRef("UpgradePanel", "Upgrade", this);
                return;
            }

            // The background texture comes from the UpgradeEntity stored as context for the
            // current scene state, not from the upgrade argument.
            var upgradeEntity = UIStack.Stack.GetContext(Scene.State) as UpgradeEntity;
            var tex = upgradeEntity.texture;

            DialogPanel.Background.texture = tex;

            // The panel always presents level 1, and the stats and skills below use the same
            // value.
            var level = 1;
            Initialize(upgrade.UpgradeRule, level, upgrade.UpgradeRule.UnlockTitleKey, upgrade.UpgradeRule.DescLocalizationKey);
            var rule = upgrade.UpgradeRule;

            var upgr = Upgrades.Instance.Upgrade(rule);
            // levelRule is the rule for the level after upgrade.Level. Its warchief requirement
            // gates the upgrade bar.
            var levelRule = Upgrades.FindNextUpgradeLevelRule(rule.Name, upgrade.Level);
            var canUpgrade = Upgrades.Instance.CanUpgrade(upgr);
            var hasRightWarchiefLevel = Warchief.WarchiefLevel >= levelRule.RequiresWarchiefLevel;

            // The upgrade bar shows only when both checks pass. Example: if canUpgrade is true but
            // the warchief level is 3 against a requirement of 5, the bar is hidden and the branch
            // below shows the required bar with 5.
            upgradeBar.SetActive(canUpgrade && hasRightWarchiefLevel);
            upgradeBar.UpdateLayout(upgr, levelRule, OnUpgrade);

            var requiredUpgrade = Upgrades.Instance.RequiredUpgrade(rule.Name, upgrade.Level);
            // A warchief level that is too low takes priority over a required upgrade. In the
            // other two branches the required bar mirrors !canUpgrade, so it is visible exactly
            // when the upgrade bar is hidden because canUpgrade is false.
            if (Warchief.WarchiefLevel < levelRule.RequiresWarchiefLevel) {
                requiredBar.SetActive(true);
                requiredBar.UpdateLayout(levelRule.RequiresWarchiefLevel, OnShow);
            } else if (requiredUpgrade != null) {
                requiredBar.SetActive(!canUpgrade);
                requiredBar.UpdateLayout(requiredUpgrade, OnShow);
            } else {
                requiredBar.SetActive(!canUpgrade);
                requiredBar.UpdateLayout((RequiredUpgrade)null, OnShow);
            }

            // Exactly one of the two bars is expected to be visible. Equal states are only logged,
            // not corrected.
            if (upgradeBar.IsActive == requiredBar.IsActive) {
                Log.Error("UnlockPanel", "Upgrade bar has the same state as required bar. they are both " + upgradeBar.IsActive, null);
            }

            // Not showing the benefits for locked buildings tab.
            stats.UpdateLayout(rule, level, false, true, false);
            stats.Show();
            skills.UpdateLayout(rule, level, false);
            skills.Show();
            Interactable(true);
        }

        public void SetContent(bool state) {
            Content.SetActive(state);
        }
    }
}
