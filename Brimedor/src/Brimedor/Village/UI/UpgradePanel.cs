/*
 * Fills the upgrade dialog for a built building from an UpgradeEntity: background texture, title
 * and description, the next level's time and cost, and the stats and skills for its current level.
 * Whether the upgrade can start and the warchief level decide whether the upgrade bar or the
 * required bar is shown. A tutorial step that names this panel's rule points an arrow at the
 * upgrade button. Starting an upgrade disables that button, and the next Initialize call enables
 * it again.
 */
using Brimedor.Tutorial;
using TrollsModel.Rules;
using TrollsModel.TutorialRules;
using UnityEngine;

namespace Brimedor.Village.UI {
    /// <summary>
    /// Panel for upgrading a built building at its current level, including stats and skills.
    /// </summary>
    public class UpgradePanel : EntityPanel<UpgradePanel> {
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
        /// Disabling before the base call keeps a second tap from starting the same upgrade twice
        /// while the first is under way.
        /// </summary>
        protected override void StartUpgradeInternal() {
            Interactable(false);
            base.StartUpgradeInternal();
        }

        /// <summary>
        /// Only the upgrade bar's button is toggled here; if the bar is missing, the panel logs an
        /// error instead of throwing.
        /// </summary>
        private void Interactable(bool interactable) {
            if (upgradeBar != null) {
                upgradeBar.Interactable = interactable;
            } else {
                Log.ErrorNullRef("Tutorial.UpgradePanel", "upgradeBar", this);
            }
        }

        public override void DoAction(TrollsModel.TutorialRules.TutorialRule tutorial, TutorialActionRule action) {
            if (action.Id != ActionId.StartUpgrade) {
                Log.ErrorNullRef("Tutorial.UpgradePanel", "Upgrade is not StartUpgrade but " + action.Id, null);
                return;
            }

            // Unlike the unlock panel, a step aimed at another entity is logged as an error.
            if (action.Entity != UpgradeRule.Name) {
                Log.Error("Tutorial.UpgradePanel", "Entity name (" + action.Entity + " != " + UpgradeRule.Name + ")", null);
                return;
            }

            upgradeBar.ShowArrowAtButton(uiCamera, action, tutorial.TextLocalizationKey);
        }

        protected override void Initialize(UpgradeEntity upgrade) {
            // Runs before the null check, so buttons are enabled even when setup stops early.
            Interactable(true);
            if (upgrade == null) {
                Log.ErrorNullRef("UpgradePanel", "Upgrade", this);
                return;
            }

            var tex = upgrade.texture;

            DialogPanel.Background.texture = tex;

            // The current level drives the next-level lookup below; for example, a level 2
            // building gets the rule that follows level 2.
            var level = upgrade.Level;
            Initialize(upgrade.UpgradeRule, level, upgrade.UpgradeRule.UpgradeTitleKey, upgrade.UpgradeRule.DescLocalizationKey);
            var rule = upgrade.UpgradeRule;

            var upgr = Upgrades.Instance.Upgrade(upgrade.UpgradeRule);
            var levelRule = Upgrades.FindNextUpgradeLevelRule(rule.Name, upgrade.Level);

            var canUpgrade = Upgrades.Instance.CanUpgrade(upgr);

            // levelRule is used without a null check, so a next level rule must exist for this
            // level.
            var hasRequiredWarchiefLevel = Warchief.WarchiefLevel >= levelRule.RequiresWarchiefLevel;
            upgradeBar.SetActive(canUpgrade && hasRequiredWarchiefLevel);
            upgradeBar.UpdateLayout(upgr, levelRule, OnUpgrade);

            var requiredUpgrade = Upgrades.Instance.RequiredUpgrade(rule.Name, upgrade.Level);
            // Example: with a warchief level of 3 and a required level of 4, the required bar asks
            // for level 4 and the upgrade bar stays hidden, even if canUpgrade is true. In the
            // other two branches the required bar is shown only when the upgrade cannot start.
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

            if (upgradeBar.IsActive == requiredBar.IsActive) {
                Log.Error("UpgradePanel", "Upgrade bar has the same state as required bar. they are both " + upgradeBar.IsActive, null);
            }

            // Unlike the unlock panel, benefits are shown here.
            stats.UpdateLayout(rule, level, true, true, true);
            stats.Show();
            skills.UpdateLayout(rule, level, true);
            skills.Show();
        }

        public void SetContent(bool state) {
            Content.SetActive(state);
        }
    }
}
