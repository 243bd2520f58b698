/*
 * Base for upgrade dialogs that take an UpgradeEntity from the UI stack context. Open fetches that
 * entity and calls the subclass's Initialize. The subclass passes rule, level and localization
 * keys to the shared Initialize, which sets the text and rebuilds the 3D preview. The button
 * handlers OnShow and OnUpgrade pop the panel from the UI stack, then run a follow-up such as a
 * tutorial arrow, selecting a required upgrade, or buying an upgrade and selecting the building.
 * OnUpgradeStarted is subscribed before a purchase so the panel also closes when the matching
 * upgrade starts.
 */
using System;
using System.Collections;
using JetBrains.Annotations;
using Brimedor.Preview;
using Brimedor.StateMachine;
using Brimedor.Tutorial;
using TrollsModel;
using TrollsModel.Rules;
using TrollsModel.TutorialRules;
using UnityEngine;
using Polyglot;

namespace Brimedor.Village.UI
{
    public abstract class EntityPanel<T> : StateDialogSingleton<T> where T : class
    {
        [RuleName("Upgrades")]
        [SerializeField] private string debugUpgradeRuleName;

        [SerializeField] private int debugUpgradeLevel;
        [SerializeField] private LocalizedText screenTitle;
        [SerializeField] private UpgradePreview preview;
        [SerializeField] private LocalizedText description;
        [SerializeField] private FSMState offState;

        protected EntityPanel()
        {
        }

        public UpgradeRule UpgradeRule { get; set; }

        [UsedImplicitly]
        public override IEnumerator Start()
        {
            // Start waits for rules and progress to load, then turns the panel off until it is
            // opened.
            while (WaitForRulesAndProgress.Wait)
            {
                yield return null;
            }

            TurnOff();
        }

        public static bool CanOpen(VillageEntity villageEntity)
        {
            if (villageEntity == null)
            {
                return false;
            }

            return CanOpen(villageEntity.Upgrade);
        }
        
        /// <summary>
        /// A panel can open when the upgrade can be upgraded now, or when it has a required upgrade
        /// to point the player to. A null upgrade never opens.
        /// </summary>
        public static bool CanOpen(Upgrade upgrade)
        {
            if (upgrade == null)
            {
                return false;
            }

            bool canUpgrade = Singleton<Upgrades>.Instance.CanUpgrade(upgrade);
            RequiredUpgrade requiredUpgrade = Singleton<Upgrades>.Instance.RequiredUpgrade(upgrade);
            return canUpgrade || requiredUpgrade != null;
        }

        protected override void Open()
        {
            base.Open();
            
            // The context is read for the current scene state. Without an UpgradeEntity the error
            // is logged and Initialize is skipped.
            UpgradeEntity upgradeEntity = UIStack.Stack.GetContext(Scene.State) as UpgradeEntity;
            if (upgradeEntity == null)
            {
                Log.ErrorNullRef("EntityPanel", "UpgradeEntity", this);
                return;
            }

            Initialize(upgradeEntity);
        }

        protected abstract void Initialize(UpgradeEntity upgrade);

        protected void Initialize(UpgradeRule upgrade, int level, string titleKey, string descriptionKey)
        {
            UpgradeRule = upgrade;
            screenTitle.Key = titleKey;
            description.Key = descriptionKey;

            // The earlier preview is put back before the preview is rebuilt for this rule and
            // level. The renderer list is then cleared so the dialog only renders the new
            // preview's material.
            preview.Put();
            preview.UpgradeRule = upgrade;
            preview.Create(level, PlayerEntityService.PrefabLevel(upgrade, level));

            DialogPanel.ClearRenderers();
            DialogPanel.AddRenderer(preview.MaterialEffect);

            // The base initialization runs last, after the title, description and preview are set.
            base.Initialize();
        }

        protected void OnShow()
        {
            Singleton<Sound>.Instance.PlayClick();

            bool isBuilding = UpgradeRule.Type == UpgradeType.Building;

            Upgrade upgrade = Singleton<Upgrades>.Instance.Upgrade(UpgradeRule);
            // Looks up the level rule after the player's current level to learn its Warchief
            // requirement.
            UpgradeLevelRule upgradeLevelRule = Upgrades.FindNextUpgradeLevelRule(UpgradeRule.Name, upgrade.Level);

            bool isWarchiefRequirementMet = Warchief.WarchiefLevel >= upgradeLevelRule.RequiresWarchiefLevel;

            // If the Warchief level is too low, the panel closes and a tutorial arrow points at
            // the Warchief. Otherwise it closes and selects the required upgrade rule in the
            // village entity panel.
            if (!isWarchiefRequirementMet)
            {
                ClosePanel(isBuilding, delegate()
                {
                    StartCoroutine(WarchiefArrow());
                });
            }
            else
            {
                UpgradeRule required = Singleton<Upgrades>.Instance.RequiredUpgradeRule(upgrade);
                ClosePanel(isBuilding, delegate
                {
                    Singleton<VillageEntityPanel>.Instance.SelectUpgrade(required, false);
                });
            }
        }

        IEnumerator WarchiefArrow()
        {
            TutorialController.ShowTutorial(Singleton<VillageOverlay>.Instance.WarchiefTutorial, Singleton<VillageOverlay>.Instance.VillageCamera, false, true);

            // The arrow stays up for 2.5 seconds before it is hidden.
            yield return new WaitForSeconds(2.5f);
            
            TutorialController.HideArrow();
        }
        
        protected void OnUpgrade()
        {
            if (UpgradeRule == null)
            {
                return;
            }

            Singleton<Sound>.Instance.PlayClick();
            
            Upgrade data = Singleton<Upgrades>.Instance.Upgrade(UpgradeRule);
            CurrencyValue cost = Singleton<Upgrades>.Instance.UpgradeCost(data);
            // If the player cannot afford the cost, a popup is shown, and the same purchase path
            // runs from the popup's callback.
            if (cost.CanAfford())
            {
                StartUpgradeAndClosePanel(data);
            }
            else
            {
                Singleton<PopupService>.Instance.ShowCantAffordPopup(cost, Singleton<VillageOverlay>.Instance.VillageCamera, delegate
                {
                    StartUpgradeAndClosePanel(data);
                });
            }
        }

        void StartUpgradeAndClosePanel(Upgrade data)
        {
            // When the active tutorial step is StartUpgrade, that step is finished before the
            // purchase.
            if (Tutorials.IsCurrentTutorialActionId(Location, ActionId.StartUpgrade))
            {
                Tutorials.FinishCurrentTutorial();
            }

            StartUpgradeInternal();

            // After the purchase, the collect scene loads. Once that load's callback runs, the
            // panel closes and the building is selected.
            Singleton<Upgrades>.Instance.BuyUpgrade(data, delegate
            {
                SceneService.LoadCollect(data, false, null, null, delegate
                {
                    ClosePanel(Upgrades.UpgradeRule(data).Type == UpgradeType.Building, delegate()
                    {
                        BuildingService.SelectBuilding(this, data);
                    });
                });
            });
        }

        /// <summary>
        /// Reacts only to the upgrade this panel shows, and unsubscribes at that point so it runs
        /// once per started upgrade.
        /// </summary>
        void OnUpgradeStarted(Upgrade data)
        {
            UpgradeRule upgradeRule = Upgrades.UpgradeRule(data);
            if (upgradeRule == UpgradeRule)
            {
                Upgrades.UpgradeStarted -= OnUpgradeStarted;
                ClosePanel(upgradeRule.Type == UpgradeType.Building, delegate
                {
                    BuildingService.SelectBuilding(this, data);
                });
            }
        }
        
        protected virtual void StartUpgradeInternal()
        {
            // Removing the handler before adding it keeps repeated purchases from subscribing the
            // handler twice.
            Upgrades.UpgradeStarted -= OnUpgradeStarted;
            Upgrades.UpgradeStarted += OnUpgradeStarted;
        }

        void ClosePanel(bool isBuilding, Action buildingDone = null)
        {
            // The panel is popped from the UI stack before the callback runs, so the follow-up
            // action starts with this panel already off the stack.
            UIStack.Stack.Pop();

            if (buildingDone != null)
            {
                buildingDone.Invoke();
            }
        }
    }
}
