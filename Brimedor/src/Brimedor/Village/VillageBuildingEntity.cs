/*
 * Keeps a village building's pooled visuals in step with its Upgrade record and handles harvesting
 * from it. At level 0 it shows pooled construction content and above 0 the building itself; when
 * the level crosses that line, UpdateBuilding returns the old object to its pool and fetches the
 * other. Static Upgrades and Currencies events are joined in OnEnable and left in OnDisable.
 * Upgrade events for this building's UpgradeName call Refresh, which redraws the building and then
 * rebuilds the resource icon only if VillageEntityPanel exists.
 */
using System.Collections;
using JetBrains.Annotations;
using TrollsModel;
using UnityEngine;
using TrollsModel.Rules;

namespace Brimedor.Village
{
	public class VillageBuildingEntity : VillageEntity
	{
		private GameObject constructionContent;

		private GameObject upgradeCompleteIcon;
		private Object upgradeCompletePrefab;

		private ResourceIcon resourceIcon;
		private GameObject resourceIconPrefab;

		/// <summary>
		/// True when Settings holds the building rather than construction content; it decides which
		/// pool Settings goes back to.
		/// </summary>
		private bool isBuildingShowing;

		private bool IsStorage
		{
			get { return Singleton<Harvest>.Instance.IsCurrencyStorage(Upgrade); }
		}

		private bool IsMine
		{
			get { return Singleton<Harvest>.Instance.IsCurrencyMine(Upgrade); }
		}

		public override void Create()
		{
			CreateBuilding();
			Refresh();
		}

        [UsedImplicitly]
		public void OnEnable()
		{
			// Removing each handler before adding it keeps it registered once, even if OnEnable
			// runs twice without an OnDisable in between.
			Upgrades.UpgradeCollected -= OnUpgradeCollected;
			Upgrades.UpgradeCollected += OnUpgradeCollected;

			Upgrades.UpgradeCompleted -= OnUpgradeCompleted;
			Upgrades.UpgradeCompleted += OnUpgradeCompleted;

			Upgrades.UpgradeStarted -= OnUpgradeStarted;
			Upgrades.UpgradeStarted += OnUpgradeStarted;

			Currencies.CurrencyChanged -= OnCurrencyChanged;
			Currencies.CurrencyChanged += OnCurrencyChanged;

			if (Settings != null && Upgrade != null)
			{
				Settings.UpdateResourceStorage(Upgrade);
			}
		}

        [UsedImplicitly]
		public void OnDisable()
		{
			Upgrades.UpgradeCollected -= OnUpgradeCollected;
			Upgrades.UpgradeCompleted -= OnUpgradeCompleted;
			Upgrades.UpgradeStarted -= OnUpgradeStarted;
			Currencies.CurrencyChanged -= OnCurrencyChanged;
		}

        [UsedImplicitly]
        public void Update()
        {
            UpdateResourceIconCount();
        }

		private void UpdateResourceIconCount()
		{
            // Only mines get a live count; the icon hides once the harvestable amount drops to 0.
            if (resourceIcon != null && IsMine)
			{
				var value = Upgrade.HarvestAmount;
				resourceIcon.Count = value.Value;

				if (resourceIcon.IsActive && resourceIcon.Count == 0)
				{
					resourceIcon.Hide();
				}
			}
		}

		private void CreateBuilding()
		{
		    // A missing Upgrade counts as level 0, which selects the construction form.
		    int level = Upgrade != null ? Upgrade.Level : 0;
			isBuildingShowing = level > 0;
			Settings = PoolService.Get(VillageEntityRule, Transform, isBuildingShowing);
		}

		/// <summary>
		/// The icons go back to their pools before the base teardown.
		/// </summary>
		public override void Destroy()
		{
			RemoveResourceIcon();
			RemoveUpgradeCompleteIcon();
			base.Destroy();
		}

		/// <summary>
		/// Like the completed and collected handlers, this refreshes only for this building's own
		/// upgrade and ignores the others.
		/// </summary>
		private void OnUpgradeStarted(Upgrade updatedUpgrade)
		{
			if (updatedUpgrade == null)
			{
				return;
			}
            Upgrade building = Upgrade;
		    if (building == null)
		    {
                return;
		    }
			if (updatedUpgrade.UpgradeName == building.UpgradeName)
			{
				Refresh();
			}
		}

		private void OnUpgradeCompleted(Upgrade updatedUpgrade)
		{
			if (updatedUpgrade == null)
			{
				return;
			}

            Upgrade building = Upgrade;
		    if (building == null)
		    {
                return;
		    }
			if (updatedUpgrade.UpgradeName == building.UpgradeName)
			{
				Refresh();
			}
		}

		private void OnUpgradeCollected(Upgrade updatedUpgrade)
		{
			if (updatedUpgrade == null)
			{
				return;
			}

            Upgrade building = Upgrade;
		    if (building == null)
		    {
                return;
		    }
			if (updatedUpgrade.UpgradeName == building.UpgradeName)
			{
				Refresh();
			}
		}

		/// <summary>
		/// Only a built building (level above 0) that stores the changed currency redraws its
		/// storage display.
		/// </summary>
		private void OnCurrencyChanged(Currency changedCurrency, int value)
		{
			if (Settings != null && Upgrade != null && Upgrade.Level > 0)
			{
				if (Singleton<Harvest>.Instance.IsCurrencyStorage(
					Upgrade, changedCurrency))
				{
					Settings.UpdateResourceStorage(Upgrade);
				}
			}
		}

		private void Refresh()
		{
			// Without an Upgrade the entity is hidden instead of drawn.
			if (Upgrade == null)
			{
				Log.ErrorNullRef(
					"Village", "UpgradeData is null for " + Upgrade, this);

				GameObject.SetActive(false);
				return;
			}
            UpdateBuilding();

			if (!Singleton<VillageEntityPanel>.HasInstance())
			{
				return;
			}

			CreateResourceIcon();
			CreateUpgradeCompleteIcon();
		}

		private void CreateResourceIcon()
		{
			// An existing icon is kept. A new one is added only when the current level rule yields
			// a currency.
			if (resourceIcon)
			{
				return;
			}
		    if (Upgrade == null)
		    {
                return;
		    }

			BuildingLevelRule levelRule = BuildingService.LevelRule(Upgrade);
            if (levelRule == null)
		    {
                return;
		    }

			RemoveResourceIcon();
			if (levelRule.Currency != Currency.None)
			{
				AddResourceIcon(levelRule);
				UpdateResourceIconCount();
			}
		}

		private void AddResourceIcon(BuildingLevelRule levelRule)
		{
			resourceIconPrefab = Singleton<VillageEntityPanel>
				.Instance.FindResourcePrefab(levelRule.Currency);

			if (resourceIconPrefab == null)
			{
				Log.WarnNullRef(
					"Village", "pPrefab for " + levelRule.Currency, this);
				return;
			}

			resourceIcon = PoolService.Get<ResourceIcon>(
				resourceIconPrefab, StatusIconPoint);
		}

		private void RemoveResourceIcon()
		{
            // The icon can go back to the right pool only with its prefab, so both are cleared
            // together.
            if (resourceIcon != null && resourceIconPrefab != null)
			{
                PoolService.Put(resourceIconPrefab, resourceIcon.GameObject);
				resourceIcon = null;
				resourceIconPrefab = null;
			}
		}

            
		private void CreateUpgradeCompleteIcon()
		{
			RemoveUpgradeCompleteIcon();
		}

		private void FinishTutorial(TrollsModel.TutorialRules.ActionId action)
		{
            if (Tutorials.IsCurrentTutorialActionId(LocationType.Village, action))
			{
				Tutorials.FinishCurrentTutorial();
			}
		}

		private void AddUpgradeIcon(GameObject prefab, Transform parent)
		{
			upgradeCompleteIcon = PoolService.Get(prefab, parent);
			upgradeCompletePrefab = prefab;
		}

        private void RemoveUpgradeCompleteIcon()
        {
            if (upgradeCompleteIcon != null && upgradeCompletePrefab != null)
			{
                PoolService.Put(upgradeCompletePrefab, upgradeCompleteIcon);
                upgradeCompleteIcon = null;
                upgradeCompletePrefab = null;
			}
        }

        private void UpdateBuilding()
        {
            int level = Upgrade != null ? Upgrade.Level : 0;
			bool show = level > 0;

            // Example: a level-0 building finishing its first upgrade has isBuildingShowing false
            // and show true. Its construction content goes back to the default construction pool,
            // and CreateBuilding fetches the building.
            if (isBuildingShowing != show)
            {
				if (isBuildingShowing)
				{
					PoolService.Put(VillageEntityRule, Settings);
				}
				else
				{
					PoolService.Put(
						Singleton<VillageEntityPanel>
						.Instance.DefaultConstructionPrefab, Settings.Content);
				}
                Settings = null;

				isBuildingShowing = show;
				CreateBuilding();
            }

            if (Settings != null)
            {
                if (isBuildingShowing)
                {
					BuildingLevelRule levelRule = BuildingService.LevelRule(Upgrade);
                    Settings.UpdateBuilding(levelRule != null ? levelRule.PrefabLevel : 0);
                    Settings.UpdateResourceStorage(Upgrade);
                }

                // Clearing first keeps exactly one OnClick listener, however often Refresh runs.
                Settings.Button.onClick.RemoveAllListeners();
                Settings.Button.onClick.AddListener(OnClick);
            }
        }

        /// <summary>
        /// Full storage blocks the harvest with a gold or supply banner. Otherwise the amount is
        /// clipped to the free space and the rest stays in the building. Example: storage 1000,
        /// holding 900, harvest amount 250, capacity 500: 100 is taken and the storage display is
        /// set to (250 - 100) / 500 = 0.3.
        /// </summary>
        public override void HarvestEntity()
		{
			CurrencyValue value = Upgrade.HarvestAmount;
			int previousCurrencyAmount = Currencies.Get(value.Type);
			int totalCurrencyStorage = Singleton<Harvest>.Instance.Storage(value.Type);
            if (previousCurrencyAmount >= totalCurrencyStorage)
			{
                var bannerParameter = value.Type == Currency.Gold ? "MAX_RESOURCE_GOLD" : "MAX_RESOURCE_SUPPLY";
                SceneService.LoadBannerPopup(bannerParameter);
                return;
			}
			if (resourceIcon != null)
			{
                // An icon that exists but is inactive ends the harvest here.
                if(!resourceIcon.IsActive)
                {
                    return;
                }
                resourceIcon.Harvest();
			}
			if (Tutorials.IsCurrentTutorialActionId(
				LocationType.Village, TrollsModel.TutorialRules.ActionId.CollectCurrency))
			{
				Tutorials.FinishCurrentTutorial();
			}

            int harvestAmount = Mathf.Min(value.Value, totalCurrencyStorage - previousCurrencyAmount);

            BuildingLevelRule levelRule = BuildingService.LevelRule(Upgrade);
		    int capacity = levelRule.CurrencyCapacity;
		    float percentage = (float)(value.Value - harvestAmount) / capacity;
            Settings.UpdateResourceStorage(percentage);
            StartCoroutine(HarvestBuilding(value.Type, harvestAmount));
		}

		/// <summary>
		/// Waits for the panel's harvest with the clipped amount, then calls Harvest.HarvestUpgrade
		/// for this building's upgrade.
		/// </summary>
		private IEnumerator HarvestBuilding(Currency type, int maxHarvest)
		{
			yield return Singleton<VillageEntityPanel>.Instance.Harvest(
				this, new CurrencyValue(type, maxHarvest));

			Singleton<Harvest>.Instance.HarvestUpgrade(Upgrade);
		}
    }
}
