/*
 * Builds the village's entity objects from the rules and tracks which one is selected. A
 * rules-changed listener, registered in InitializeService and removed in OnDestroy, destroys every
 * entity and recreates one per rule under the content transform, choosing a building, portal or
 * plain component from the rule's flags. The selection lives in a static field: SelectEntity swaps
 * it and fires SelectionChanged with the previous and new entity. The Select methods find entities
 * by campaign, building or entity name and can force that entity's tutorial. The listener helpers
 * remove before adding, so registering the same callback twice leaves one subscription.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Brimedor.Tutorial;
using TrollsModel;
using TrollsModel.Rules;
using TrollsModel.TutorialRules;
using UnityEngine;
using UnityEngine.Events;

namespace Brimedor.Village
{
    [Serializable]
    public class SelectionEvent : UnityEvent<VillageEntity, VillageEntity> {}

    [Serializable]
    public class VillageEntityEvent : UnityEvent<VillageEntity> {}

    public class VillageEntityPanel : ServiceSingleton<VillageEntityPanel>
    {
        [SerializeField]
        private Transform content;

        [SerializeField]
        private Transform behindContent;

        [SerializeField]
        private Transform infrontContent;

        [TwoColumnList("currency", "prefab")]
        [SerializeField]
        private List<CurrencyPrefab> currencies;

        /// <summary>
        /// CreateVillageEntities fills this list and DestroyVillageEntities empties it; the 20 is
        /// only an initial capacity.
        /// </summary>
        public readonly List<VillageEntity> VillageEntities = new List<VillageEntity>(20);

        [SerializeField]
        private SelectionEvent SelectionChanged = new SelectionEvent();

        [SerializeField]
        private VillageEntityEvent EntityClicked = new VillageEntityEvent();

        [SerializeField]
        private GameObject padlockIconPrefab;

        [SerializeField]
        private GameObject defaultConstructionPrefab;

        [SerializeField]
        private GameObject upgradeCompletePrefab;

        [SerializeField]
        private GameObject upgradeCollectedPrefab;

        /// <summary>
        /// Static, so SelectedEntity can be read without an instance; rebuilding the entities does
        /// not reset it.
        /// </summary>
        private static VillageEntity selectedEntity;

        [SerializeField]
        private TutorialButtonElement[] villageButtons;

        [SerializeField]
        private Camera cam;
        [SerializeField]
        private VillageController villageController;

        private bool waitingForScene;

        public GameObject PadlockIconPrefab
        {
            get { return padlockIconPrefab; }
            set { padlockIconPrefab = value; }
        }

        public GameObject DefaultConstructionPrefab
        {
            get { return defaultConstructionPrefab; }
        }

        public GameObject UpgradeCompletePrefab
        {
            get { return upgradeCompletePrefab; }
        }

        public GameObject UpgradeCollectedPrefab
        {
            get { return upgradeCollectedPrefab; }
        }

        public static VillageEntity SelectedEntity
        {
            get { return selectedEntity; }
        }

        protected override void InitializeService()
        {
            Rules.AddRulesChangedListener(OnRulesChanged, true);
        }

        protected override void OnDestroy()
        {
            Rules.DeregisterRulesChangedListener(OnRulesChanged);
            base.OnDestroy();
        }

        /// <summary>
        /// A full rebuild: the old entities are destroyed before new ones are created, so the list
        /// never holds both.
        /// </summary>
        private void OnRulesChanged()
        {
            DestroyVillageEntities();
            CreateVillageEntities();
        }

        private void OpenOffer(Offer offer)
        {
            villageController.OpenOffer(offer);
        }

        private void DestroyVillageEntities()
        {
            for (var i = 0; i < VillageEntities.Count; i++)
            {
                var villageEntity = VillageEntities[i];
                // Each entity's own Destroy runs before the list is cleared.
                villageEntity.Destroy();
            }
            VillageEntities.Clear();
        }

        private void CreateVillageEntities()
        {
            var dict = Rules.VillageEntities;
            foreach (var pair in dict)
            {
                var rule = pair.Value;
                // Each new UI child under content is named after its rule and placed at the rule's
                // X and Y.
                var gameObject = TransformHelper.CreateUIChild(content, rule.Name,
                    new Vector2(rule.X, rule.Y));

                VillageEntity entity;
                // IsBuilding is tested before IsCampaign, so a rule with both flags gets a
                // building component.
                if (rule.IsBuilding)
                {
                    entity = gameObject.AddComponent<VillageBuildingEntity>();
                }
                else if (rule.IsCampaign)
                {
                    entity = gameObject.AddComponent<VillagePortalEntity>();
                }
                else
                {
                    entity = gameObject.AddComponent<VillageEntity>();
                }
                entity.VillageEntityRule = rule;
                // The new entity takes this panel's GameObject layer; the rule and the layer are
                // both set before Create is called.
                entity.GameObject.layer = GameObject.layer;
                entity.Create();

                VillageEntities.Add(entity);
            }
        }

        [UsedImplicitly]
        public void ClearSelection()
        {
            SelectEntity(null);
        }

        /// <summary>
        /// A linear search that returns the first prefab listed for the currency, or null when none
        /// is.
        /// </summary>
        public GameObject FindResourcePrefab(Currency currency)
        {
            for (var i = 0; i < currencies.Count; i++)
            {
                var resource = currencies[i];
                if (resource.Currency == currency)
                {
                    return resource.Prefab;
                }
            }
            return null;
        }

        public void ClickEntity(VillageEntity entity)
        {
            // Listeners hear the click before the selection changes.
            EntityClicked.Invoke(entity);
            SelectEntity(entity);
        }

        /// <summary>
        /// Fires SelectionChanged even when the entity is already selected or both values are null,
        /// then returns the new selection.
        /// </summary>
        private VillageEntity SelectEntity(VillageEntity entity)
        {
            var previousSelection = selectedEntity;
            selectedEntity = entity;
            SelectionChanged.Invoke(previousSelection, selectedEntity);
            return selectedEntity;
        }

        public void SelectCampaign([NotNull] CampaignRule campaign, bool force)
        {
            // Matches by the rule's Name; the argument must not be null, since its Name is read
            // directly.
            SelectCampaign(campaign.Name, force);
        }

        public void SelectCampaign(string campaignName, bool force)
        {
            // Unlike the upgrade and entity-name searches, this loop does not return on a match.
            // Every entity with this campaign name is selected in turn, each one firing
            // SelectionChanged, and the last match stays selected.
            for (var i = 0; i < VillageEntities.Count; i++)
            {
                var villageEntity = VillageEntities[i];
                if (villageEntity == null)
                {
                    Log.ErrorNullRef("Village", "VillageEntity", this);
                    continue;
                }
                if (villageEntity.CampaignName != campaignName)
                {
                    continue;
                }
                var entity = SelectEntity(villageEntity);
                // The forced tutorial is shown only when the entity has a TutorialElement.
                if (force && entity != null && entity.TutorialElement != null)
                {
                    TutorialController.ShowTutorial(entity.TutorialElement, null, forced: true, questionnaire: false, focusRule: null);
                }
            }
        }

        public void SelectUpgrade([NotNull] UpgradeRule upgrade, bool force)
        {
            SelectUpgrade(upgrade.Name, force);
        }

        public void SelectUpgrade([NotNull] Upgrade upgrade, bool force)
        {
            // An Upgrade is matched by its UpgradeName against each entity's BuildingName.
            SelectUpgrade(upgrade.UpgradeName, force);
        }

        public void SelectUpgrade(string upgradeName, bool force)
        {
            // Stops at the first entity whose BuildingName matches; null entries are logged and
            // skipped.
            for (var i = 0; i < VillageEntities.Count; i++)
            {
                var villageEntity = VillageEntities[i];
                if (villageEntity == null)
                {
                    Log.ErrorNullRef("Village", "VillageEntity", this);
                    continue;
                }
                if (villageEntity.BuildingName != upgradeName)
                {
                    continue;
                }
                var entity = SelectEntity(villageEntity);
                if (force && entity != null)
                {
                    TutorialController.ShowTutorial(entity.TutorialElement, null, forced: true, questionnaire: false, focusRule: null);
                }
                return;
            }
        }

        public void SelectVillageEntity(string entityName, bool force)
        {
            for (var i = 0; i < VillageEntities.Count; i++)
            {
                var villageEntity = VillageEntities[i];
                if (villageEntity == null)
                {
                    Log.ErrorNullRef("Village", "VillageEntity", this);
                    continue;
                }
                // Matching uses the entity's Name with case-sensitive string equality.
                if (villageEntity.Name != entityName)
                {
                    continue;
                }
                var entity = SelectEntity(villageEntity);
                if (force && entity != null)
                {
                    TutorialController.ShowTutorial(entity.TutorialElement, null, forced: true,
                        questionnaire: false, focusRule: null);
                }
                return;
            }
        }

        public void AddEntityClicked(UnityAction<VillageEntity> onvillageEntityClicked)
        {
            // Removing first makes the call idempotent for the same delegate.
            EntityClicked.RemoveListener(onvillageEntityClicked);
            EntityClicked.AddListener(onvillageEntityClicked);
        }

        public void AddSelectionChanged(UnityAction<VillageEntity, VillageEntity> onVillageSelectionChanged)
        {
            SelectionChanged.RemoveListener(onVillageSelectionChanged);
            SelectionChanged.AddListener(onVillageSelectionChanged);
            // The new listener is called at once with a null previous selection and the current
            // one, so it starts in step with the panel.
            onVillageSelectionChanged(null, selectedEntity);
        }

        /// <summary>
        /// Returns the first entity whose Upgrade equals the argument, or null.
        /// </summary>
        public VillageEntity FindVillageEntity(Upgrade upgrade)
        {
            for (var i = 0; i < VillageEntities.Count; i++)
            {
                var villageEntity = VillageEntities[i];
                if (villageEntity.Upgrade == upgrade)
                {
                    return villageEntity;
                }
            }
            return null;
        }

        public void ShowSelectedEntity(TutorialActionRule rule, string textKey)
        {
            // Needs both a current selection and an ArrowPoint on it; a missing one is logged and
            // nothing is shown.
            var entity = SelectedEntity;
            if (entity == null)
            {
                Log.ErrorNullRef("Tutorial.VillageEntityPanel", "SelectedEntity. Cant show arrow at " + rule.Entity, null);
                return;
            }
            if (entity.ArrowPoint == null)
            {
                Log.WarnNullRef("Tutorial.VillageEntityPanel", "ArrowPoint for " + entity, this);
                return;
            }
            TutorialController.ShowTutorial(entity.TutorialElement, null, rule, textKey);
        }

        public Coroutine Harvest(VillageBuildingEntity villageBuildingEntity, CurrencyValue currencyValue)
        {
            // Delegates to the HarvestingEffectManager singleton with the behind and in-front
            // containers, and returns its coroutine.
            return Singleton<HarvestingEffectManager>.Instance.Harvest(
                behindContent, infrontContent, villageBuildingEntity, currencyValue);
        }
    }
}
