/*
 * One row of the upgrade list, bound to an UpgradeRule and the matching Upgrade from
 * Upgrades.Instance. Setting UpgradeRule looks up the Upgrade, whose setter runs UpdateLayout.
 * That rebuilds the preview, button texts and listeners, then refreshes state through
 * UpdateExistingData. The refresh decides which of the unlock, upgrade, select, deselect and
 * required-upgrade controls show, and in army selection marks forced or banned entries. Most click
 * handlers share ignoreClicking, so only the first click is acted on until the next refresh. Put
 * unregisters tutorial elements and returns the preview to its pools.
 */
namespace Brimedor.Village
{
    using System;
    using System.Linq;
    using Army;
    using JetBrains.Annotations;
    using TrollsModel.Rules;
    using Preview;
    using StateMachine;
    using UI;
    using UnityEngine;
    using UnityEngine.Events;
    using Polyglot;
    using TrollsModel.TutorialRules;
    using Tutorial;

    public class UpgradeEntry : BehaviourExt
    {
        [SerializeField]
        public LocalizedText nameText;

        [SerializeField]
        public LocalizedText DescText;

        [State("Brimedor", null)]
        [SerializeField]
        private UpgradePreview preview;

        [State("Brimedor", null)]
        [SerializeField]
        private ProgressSlider progressSlider;

        [State("Brimedor", null)]
        [SerializeField]
        private ButtonContent upgradeButton;

        [SerializeField]
        private LocalizedText upgradeButtonText;

        [State("Brimedor", null)]
        [SerializeField]
        private ButtonContent unlockButton;

        [SerializeField]
        private LocalizedText unlockButtonText;

        [State("Brimedor", null)]
        [SerializeField]
        private ButtonContent collectButton;

        [State("Brimedor", null)]
        [SerializeField]
        private ButtonContent selectButton;

        [State("Brimedor", null)]
        [SerializeField]
        private ButtonContent deselectButton;

        [State("Brimedor", null)]
        [SerializeField]
        private ButtonContent infoButton;

        [State("Brimedor", null)]
        [SerializeField]
        private ButtonContent tutorialStageButton;

        [SerializeField]
        private GameObject bannedIcon;

        [SerializeField]
        private GameObject padlockIcon;

        [State("Brimedor", null)]
        [SerializeField]
        private TextContent requiredUpgrade;

        [State("Brimedor", null)]
        [SerializeField]
        private TextContent requiredCollect;

        [SerializeField]
        private ButtonContent requiredUpgradeButton;

        /// <summary>
        /// Set by click handlers to swallow repeat clicks; ToggleButtons and UpdateExistingData
        /// clear it again.
        /// </summary>
        private bool ignoreClicking;

        [NonSerialized]
        private Upgrade upgrade;

        [NonSerialized]
        private UpgradeRule upgradeRule;

        [SerializeField]
        private DebugUpgradeEntry debug;


        /// <summary>
        /// When true, the row is used to pick army entries: unlock and upgrade stay hidden, select
        /// or deselect is offered and forced or banned markers are checked.
        /// </summary>
        public bool ArmySelection { get; set; }

        /// <summary>
        /// Assigning a non-null rule rebuilds the whole row through the Upgrade setter; assigning
        /// null only stores it.
        /// </summary>
        public UpgradeRule UpgradeRule
        {
            get
            {
                return this.upgradeRule;
            }

            set
            {
                this.upgradeRule = value;
                if (this.upgradeRule != null)
                {
                    this.Upgrade = Upgrades.Instance.Upgrade(this.upgradeRule.UpgradedEntityName);
                }
            }
        }

        public bool isSelected { get; private set; }

        /// <summary>
        /// A null result is logged, and UpdateLayout runs in either case.
        /// </summary>
        public Upgrade Upgrade
        {
            get
            {
                return this.upgrade;
            }

            private set
            {
                this.upgrade = value;

                if (this.upgrade == null)
                {
                    Log.ErrorNullRef("UpgradeEntry", "UpgradeData for " + (this.UpgradeRule != null ? this.UpgradeRule.Name : "UpgradeRule (null)"), this);
                }

                this.UpdateLayout();
            }
        }

        public IAlpha MaterialEffect
        {
            get { return this.preview.MaterialEffect; }
        }

        /// <summary>
        /// requiredCollect is always hidden here, and clicking is re-enabled after every refresh.
        /// </summary>
        private void ToggleButtons(bool canUnlock, bool canUpgrade, bool collect, bool select, bool deselect, bool speedUp, bool isRequiredUpgrade)
        {
            unlockButton.SetActive(canUnlock);
            upgradeButton.SetActive(canUpgrade);
            collectButton.SetActive(collect);
            selectButton.SetActive(select);
            deselectButton.SetActive(deselect);
            requiredUpgrade.SetActive(isRequiredUpgrade);
            requiredCollect.SetActive(false);
            this.ignoreClicking = false;
        }

        private bool ComingSoon()
        {
            var comingSoon = upgrade.Rule.ComingSoon;

            return comingSoon;
        }

        public void UpdateExistingData()
        {
            this.ignoreClicking = false;

            var level = this.Upgrade != null ? this.Upgrade.Level : 0;
            // Entries still at level 0 get full decolor (1); unlocked ones get none (0).
            var decolor = level > 0 ? 0f : 1f;

            this.preview.UpdateData(level, PlayerEntityService.PrefabLevel(UpgradeRule, level), decolor);
            this.progressSlider.UpdateUpgrade(this.Upgrade);

            // While the progress slider is active, unlock, upgrade and the required hint are all
            // withheld.
            bool tooltipActive = this.progressSlider.IsActive;
            bool isSelectedForArmy = this.ArmySelection;
            bool canUnlock = Upgrades.Instance.CanUnlock(this.Upgrade) && !isSelectedForArmy && !tooltipActive && !ComingSoon();
            // Unlock and upgrade exclude each other: upgrade also needs level above 0 and unlock
            // to be unavailable. Neither shows during army selection or for coming-soon rules.
            bool canUpgrade = Upgrades.Instance.CanUpgrade(this.Upgrade) && !isSelectedForArmy && !tooltipActive && !canUnlock && level > 0 && !ComingSoon();
            bool collect = false;
            RequiredUpgrade required = Upgrades.Instance.RequiredUpgrade(this.Upgrade);

            // The required-upgrade hint shows only when no other action is offered, and never for
            // ultimates.
            var showRequired = required != null 
                && required.Upgrade != null 
                && !tooltipActive 
                && !isSelectedForArmy 
                && !canUnlock 
                && !canUpgrade 
                && !collect
                && UpgradeRule.Type != UpgradeType.Ultimate;

            // In army selection, an entry already in the army shows deselect instead of select;
            // outside it, both stay hidden.
            isSelected = false;
            if (this.Upgrade != null)
            {
                if (ArmySelection && Army.ArmyService.IsSelected(this.Upgrade.Rule))
                {
                    isSelectedForArmy = false;
                    isSelected = true;
                }
            }

            this.ToggleButtons(canUnlock, canUpgrade, collect, isSelectedForArmy, isSelected, tooltipActive && !isSelectedForArmy, showRequired);

            this.nameText.Key = this.upgradeRule.NameLocalizationKey;
            this.DescText.Key = this.upgradeRule.DescLocalizationKey;

            // Parameters are the localized name of the required upgrade and the level it needs.
            if (this.requiredUpgrade.IsActive)
            {
                if (required != null)
                {
                    this.requiredUpgrade.SetParameters(new object[] { Polyglot.Localization.Get(required.Upgrade.NameLocalizationKey), required.Level });
                }
            }

            this.padlockIcon.SetActive(false);
            this.bannedIcon.SetActive(false);

            // Forced entries get the padlock and lose both select and deselect. Otherwise an entry
            // is banned when it has a banned category, has none of a non-empty keep list, or is
            // listed by name. Unit rules read the unit lists; every other type reads the spell
            // lists.
            if (this.ArmySelection)
            {
                var rule = this.Upgrade.Rule;
                var armyRule = ArmyService.FindCurrentArmyRule;

                if (armyRule != null)
                {
                    var bannedCategories = armyRule.BannedCategories;
                    var keepCategories = armyRule.KeepCategories;
                    var forcedEntities = rule.Type == UpgradeType.Unit ? armyRule.ForcedUnits : armyRule.ForcedSpells;
                    var categoriesBannedEntities = rule.Type == UpgradeType.Unit ? armyRule.BannedUnits : armyRule.BannedSpells;

                    if (forcedEntities != null 
                        && forcedEntities.Length > 0 
                        && forcedEntities.Contains(rule.Name))
                    {
                        ShowForcedUnit(true);
                    }
                    else
                    {
                        var isBannedByCategory = bannedCategories != null && bannedCategories.Length > 0 && PlayerEntityService.IsAnyCategory(rule, bannedCategories);
                        var isNotKeptByCategory = keepCategories != null && keepCategories.Length > 0 && !PlayerEntityService.IsAnyCategory(rule, keepCategories);
                        var isForceBannedByPrevious = categoriesBannedEntities != null && categoriesBannedEntities.Contains(rule.Name);

                        if (isBannedByCategory || isNotKeptByCategory || isForceBannedByPrevious)
                        {
                            ShowBannedUnit(true);
                        }
                    }
                }
            }
            else if (Upgrade.Type == UpgradeType.Unit && !string.IsNullOrEmpty(UnitService.Instance.Rule(Upgrade.Rule).TutorialStage))
            {
                this.tutorialStageButton.SetListener(OnTutorialStageClick);
                this.tutorialStageButton.Content.SetActive(true);
            }

            // Ultimates show a fixed auto-upgrade description instead of their own; for other
            // types the description component is disabled.
            if (this.Upgrade.Type == UpgradeType.Ultimate)
            {
                this.DescText.gameObject.SetActive(true);
                this.DescText.Key = "AUTO_UPGRADE_ULTIMATE";
            }
            else
            {
                this.DescText.enabled = false;
            }

            this.debug.UpdateUpgrade(this.Upgrade);
        }

        /// <summary>
        /// Plays the stage named by the unit rule; ignoreClicking blocks repeats until the next
        /// refresh.
        /// </summary>
        private void OnTutorialStageClick()
        {
            if (this.ignoreClicking)
            {
                return;
            }

            this.ignoreClicking = true;

            Tutorials.Instance.PlayStage(UnitService.Instance.Rule(Upgrade.Rule).TutorialStage);
        }

        /// <summary>
        /// With active true, select and deselect are both hidden and the padlock shows.
        /// </summary>
        private void ShowForcedUnit(bool active)
        {
            this.selectButton.Content.SetActive(!active);
            this.padlockIcon.SetActive(active);
            if (active)
            {
                this.deselectButton.Content.SetActive(false);
            }
        }

        private void ShowBannedUnit(bool active)
        {
            this.selectButton.Content.SetActive(!active);
            this.bannedIcon.SetActive(active);
        }

        /// <summary>
        /// An empty unlock or upgrade key is logged but still assigned. Select and deselect share
        /// OnSelectClick. The buttons are registered as tutorial elements each time the layout is
        /// rebuilt.
        /// </summary>
        private void UpdateLayout()
        {
            this.UpdatePreview();

            this.unlockButtonText.Key = this.UpgradeRule.UnlockKey;
            if (string.IsNullOrEmpty(this.unlockButtonText.Key))
            {
                Log.ErrorNullRef("UpgradeEntry", "UnlockKey for " + this.UpgradeRule.Name, null);
            }

            this.upgradeButtonText.Key = this.UpgradeRule.UpgradeKey;
            if (string.IsNullOrEmpty(this.upgradeButtonText.Key))
            {
                Log.ErrorNullRef("UpgradeEntry", "UpgradeKey for " + this.UpgradeRule.Name, null);
            }

            this.unlockButton.SetListener(OnUnlockClick);
            TutorialController.AddTutorialElement(unlockButton);

            this.upgradeButton.SetListener(OnUpgradeClick);
            TutorialController.AddTutorialElement(upgradeButton);

            this.collectButton.SetListener(OnCollectClick);
            TutorialController.AddTutorialElement(collectButton);

            this.selectButton.SetListener(OnSelectClick);
            this.deselectButton.SetListener(OnSelectClick);
            TutorialController.AddTutorialElement(selectButton);

            this.infoButton.SetListener(OnInfoClick);
            TutorialController.AddTutorialElement(infoButton);

            this.requiredUpgradeButton.SetListener(OnShowClick);

            this.UpdateExistingData();
        }

        /// <summary>
        /// Puts the old preview back first, so a previous building returns to its pool before a new
        /// one is taken. The display level comes from Upgrades.Instance by rule name, and the
        /// prefab level from the stored upgrade's level.
        /// </summary>
        private void UpdatePreview()
        {
            this.preview.Put();
            this.preview.UpgradeRule = this.UpgradeRule;
            this.preview.Create(Upgrades.Instance.UpgradeLevel(this.UpgradeRule.Name), PlayerEntityService.PrefabLevel(this.UpgradeRule, this.upgrade.Level));
        }

        /// <summary>
        /// OnCollected is passed to CollectUpgrade as its callback; it loads the collect scene for
        /// this upgrade.
        /// </summary>
        private void OnCollectClick()
        {
            if (this.ignoreClicking)
            {
                return;
            }

            this.ignoreClicking = true;
            if (!this.VerifyUpgrade("OnCollectClick"))
            {
                return;
            }

            Singleton<Sound>.Instance.PlayClick();
            this.FinishTutorial(TrollsModel.TutorialRules.ActionId.CollectUpgrade);
            Upgrades.Instance.CollectUpgrade(this.Upgrade, this.OnCollected);
        }

        /// <summary>
        /// Hands the rule to ArmySelection, pops the top UI stack entry and loads the army
        /// selection scene, in that order.
        /// </summary>
        private void OnSelectClick()
        {
            if (this.ignoreClicking)
            {
                return;
            }

            this.ignoreClicking = true;
            if (!this.VerifyUpgrade("OnSelectClick"))
            {
                return;
            }

            Singleton<Sound>.Instance.PlayClick();
            this.FinishTutorial(TrollsModel.TutorialRules.ActionId.SelectUpgrade);

            Singleton<ArmySelection>.Instance.SelectUpgradeRule(UpgradeRule);
            UIStack.Stack.Pop();
            SceneService.LoadArmySelection(null, null, null);
        }

        /// <summary>
        /// Opens the upgrade scene for the required upgrade at one level below the needed one; for
        /// example, a requirement of level 3 opens it at level 2.
        /// </summary>
        private void OnShowClick()
        {
            if (this.ignoreClicking)
            {
                return;
            }

            this.ignoreClicking = true;
            if (!this.VerifyUpgrade("OnShowClick"))
            {
                return;
            }

            Singleton<Sound>.Instance.PlayClick();

            RequiredUpgrade required = Upgrades.Instance.RequiredUpgrade(this.Upgrade);
            SceneService.LoadUpgrade(VillageOverlay.Instance.VillageCamera, required.Upgrade.Rule, required.Level - 1, null, null);
        }

        /// <summary>
        /// Unlike the other handlers, it neither checks nor sets ignoreClicking, so every tap opens
        /// the info scene.
        /// </summary>
        private void OnInfoClick()
        {
            if (!this.VerifyUpgrade("OnInfoClick"))
            {
                return;
            }

            Singleton<Sound>.Instance.PlayClick();
            this.FinishTutorial(TrollsModel.TutorialRules.ActionId.OpenInfo);
            SceneService.LoadInfo(InfoPanel.currentBackground as RenderTexture, UpgradeRule, this.Upgrade.Level, null, null);
        }

        private void OnUpgradeClick()
        {
            if (this.ignoreClicking)
            {
                return;
            }

            this.ignoreClicking = true;
            if (!this.VerifyUpgrade("OnUpgradeClick"))
            {
                return;
            }

            Singleton<Sound>.Instance.PlayClick();

            this.FinishTutorial(TrollsModel.TutorialRules.ActionId.StartUpgrade);
            SceneService.LoadUpgrade(VillageOverlay.Instance.VillageCamera, this.UpgradeRule, this.Upgrade.Level, null, null);
        }

        /// <summary>
        /// Unlock and upgrade both finish tutorials waiting on StartUpgrade.
        /// </summary>
        private void OnUnlockClick()
        {
            if (this.ignoreClicking)
            {
                return;
            }

            this.ignoreClicking = true;
            if (!this.VerifyUpgrade("OnUnlockClick"))
            {
                return;
            }

            Singleton<Sound>.Instance.PlayClick();

            this.FinishTutorial(TrollsModel.TutorialRules.ActionId.StartUpgrade);
            SceneService.LoadUnlock(VillageOverlay.Instance.VillageCamera, this.UpgradeRule, this.Upgrade.Level, null, null);
        }

        /// <summary>
        /// Finishes the current tutorial only if it is waiting for this action in one of the five
        /// new-unit, new-spell or new-building locations.
        /// </summary>
        private void FinishTutorial(ActionId id)
        {
            if (Tutorials.IsCurrentTutorialActionId(TrollsModel.LocationType.NewUnit, id)
                || Tutorials.IsCurrentTutorialActionId(TrollsModel.LocationType.NewUnitAndSpell, id)
                || Tutorials.IsCurrentTutorialActionId(TrollsModel.LocationType.NewBuilding, id)
                || Tutorials.IsCurrentTutorialActionId(TrollsModel.LocationType.NewBuildingAndUnit, id)
                || Tutorials.IsCurrentTutorialActionId(TrollsModel.LocationType.NewBuildingAndUnitAndSpell, id))
            {
                Tutorials.FinishCurrentTutorial();
            }
        }

        /// <summary>
        /// Logs and returns false when the rule or the upgrade is missing, so the handlers stop
        /// before touching either.
        /// </summary>
        private bool VerifyUpgrade(string click)
        {
            if (this.UpgradeRule == null)
            {
                Log.ErrorNullRef("UpgradeEntry", "UpgradeRule", this);
                return false;
            }

            if (this.Upgrade == null)
            {
                Log.ErrorNullRef("UpgradeEntry", "UpgradeData", this);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Refreshes only the slider every frame so its progress stays current; button states
        /// change only in UpdateExistingData.
        /// </summary>
        [UsedImplicitly]
        public void LateUpdate()
        {
            if (this.Upgrade != null)
            {
                this.progressSlider.UpdateUpgrade(this.Upgrade);
            }
        }

        /// <summary>
        /// Unregisters the tutorial buttons and returns the preview's parts to their pools; call it
        /// before reusing or discarding the row.
        /// </summary>
        public void Put()
        {
            TutorialController.RemoveElement(upgradeButton);
            TutorialController.RemoveElement(collectButton);
            TutorialController.RemoveElement(selectButton);
            TutorialController.RemoveElement(infoButton);
            this.preview.Put();
        }

        private void OnCollected()
        {
            SceneService.LoadCollect(this.Upgrade, true, null, null, null);
        }

        /// <summary>
        /// Logs and skips buttons that have no tutorial element.
        /// </summary>
        private void ShowTutorialAtButton(ButtonContent content, TutorialActionRule rule, string textKey)
        {
            if (content.TutorialElement == null)
            {
                Log.ErrorNullRef("UpgradeEntry", "Button.TutorialElement", content.Button);
                return;
            }

            content.ShowTutorial(null, rule, textKey);
        }

        public void ShowTutorialAtSelectButton(TutorialActionRule rule, string textKey)
        {
            this.ShowTutorialAtButton(selectButton, rule, textKey);
        }

        public void ShowTutorialAtCollectButton(TutorialActionRule rule, string textKey)
        {
            this.ShowTutorialAtButton(collectButton, rule, textKey);
        }

        public void ShowTutorialAtUpgradeButton(TutorialActionRule rule, string textKey)
        {
            this.ShowTutorialAtButton(upgradeButton, rule, textKey);
        }

        public void ShowTutorialAtUnlockButton(TutorialActionRule rule, string textKey)
        {
            this.ShowTutorialAtButton(unlockButton, rule, textKey);
        }

        public void UpdateUnitAlpha(float alpha)
        {
            this.preview.UpdateUnitAlpha(alpha);
        }

        /// <summary>
        /// Runs the same path as a tap on the collect button, including the ignoreClicking guard.
        /// </summary>
        public void Collect()
        {
            this.OnCollectClick();
        }
    }
}
