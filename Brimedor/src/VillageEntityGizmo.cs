using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Brimedor;
using Brimedor.Village;
using Brimedor.Village.UI;
using Polyglot;
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// A small menu that pops up when an entity in VillageEntities is clicked.
/// </summary>
public class VillageEntityGizmo : BehaviourExt, ILocalize {
	[SerializeField] private RectTransform rect; //!< Reference to own RectTransform.
	[SerializeField] private Animator animator; //!< Animator used for transitions between opened and closed states.
	[SerializeField] private LocalizedText entityName; //!< The menu name for this entity.
	[SerializeField] private Text entityLevel; //!< The current level of this entity.
	[State("Brimedor")]
	[SerializeField] private ProgressSlider progress; //!< The upgrade progress bar.
	[State("Brimedor")]
	[SerializeField] private ProgressSlider stars; //!< The campaign star progress bar.
	[State("Brimedor")]
	[SerializeField] private ButtonContent infoButton; //!< Open the info panel.
	[State("Brimedor")]
	[SerializeField] private ButtonContent upgradeButton; //!< Start the upgrade process.
	[SerializeField] private ButtonContent buildButton; //!< Start the unlock process.
	[State("Brimedor")]
	[SerializeField] private ButtonContent wizardTowerButton; //!< Open the wizard tower.
	[State("Brimedor")]
	[SerializeField] private ButtonContent barracksButton; //!< Open the barracks.
	[State("Brimedor")]
	[SerializeField] private CurrencyButtonContent speedupButton; //!< Speed up the upgrade.
	[State("Brimedor")]
	[SerializeField] private ButtonContent goldShopButton; //!< Open the Gold shop.
	[State("Brimedor")]
	[SerializeField] private ButtonContent supplyShopButton; //!< Open the Supply shop.
	[State("Brimedor")]
	[SerializeField] private ButtonContent gemShopButton; //!< Open the Gem shop.
	[SerializeField] private ButtonContent leagueButton; //!< A league portal.
	// 'non-prefab' variables
	[NonSerialized]
	private VillageEntity villageEntity; //!< The village entity of this entity.
	public PulsatingButton PulsatingButton_Info;
	public PulsatingButton PulsatingButton_Spells;
	public PulsatingButton PulsatingButton_Units;
	public PulsatingButton PulsatingButton_Gold;
	public PulsatingButton PulsatingButton_Mushrooms;
	public PulsatingButton PulsatingButton_Gem;
	public PulsatingButton PulsatingButton_Upgrade;
	public PulsatingButton PulsatingButton_Build;
	public PulsatingButton PulsatingButton_SpeedUp;

	/// <summary>
	/// Accessor to the button content for the upgrade button.
	/// </summary>
	public ButtonContent UpgradeButton {
		get { return this.upgradeButton; }
	}

	/// <summary>
	/// Accessor to the the button content for the build button.
	/// </summary>
	public ButtonContent BuildButton {
		get { return this.buildButton; }
	}

	/// <summary>
	/// Accessor to the button content for the wizard tower button. 
	/// </summary>
	public ButtonContent WizardTowerButton {
		get { return this.wizardTowerButton; }
	}

	/// <summary>
	/// Accessor to the button content for the barracks button.
	/// </summary>
	public ButtonContent BarracksButton {
		get { return this.barracksButton; }
	}

	/// <summary>
	/// Accessor to the button content for the speedup button.
	/// </summary>
	public ButtonContent SpeedupButton {
		get { return this.speedupButton; }
	}

	/// <summary>
	/// Accessor to the gold shop button.
	/// </summary>
	public ButtonContent GoldShopButton {
		get { return this.goldShopButton; }
	}

	/// <summary>
	/// Accessor to the supply shop button.
	/// </summary>
	public ButtonContent SupplyShopButton {
		get { return this.supplyShopButton; }
	}

	/// <summary>
	/// Accessor to the gem shop button.
	/// </summary>
	public ButtonContent GemShopButton {
		get { return this.gemShopButton; }
	}

	/// <summary>
	/// Accessor to the league portal button.
	/// </summary>
	public ButtonContent LeagueButton {
		get { return this.leagueButton; }
		set { this.leagueButton = value; }
	}

	/// <summary>
	/// Accessor to the village entity of the parent element.
	/// </summary>
	public VillageEntity VillageEntity {
		get { return this.villageEntity; }
		set { this.villageEntity = value; }
	}

	/// <summary>
	/// Set whether if this menu is open.
	/// </summary>
	public bool IsOpen { get; set; }

	private void Awake()
	{
		Localization.Instance.AddOnLocalizeEvent(this);
	}

	private void OnDestroy()
	{
		Localization.Instance.RemoveOnLocalizeEvent(this);
	}

	public void OnLocalize()
	{
		UpdateBuildingLevelText();
	}

	[UsedImplicitly]
	public void Start()
	{
		// Removing each handler before adding it keeps one subscription per event if Start runs
		// again, so a single upgrade event never refreshes this menu twice.
		Upgrades.UpgradeStarted -= this.UpgradeStarted;
		Upgrades.UpgradeStarted += this.UpgradeStarted;
		Upgrades.UpgradeCompleted -= this.UpgradeCompleted;
		Upgrades.UpgradeCompleted += this.UpgradeCompleted;
		Upgrades.UpgradeCollected -= this.UpgradeCollected;
		Upgrades.UpgradeCollected += this.UpgradeCollected;

		// The upgrade and build buttons share OnUpgrade; that handler picks the unlock or the
		// upgrade panel from the current level.
		this.infoButton.SetListener(this.OnInfo);
		this.upgradeButton.SetListener(this.OnUpgrade);
		this.buildButton.SetListener(this.OnUpgrade);
		this.wizardTowerButton.SetListener(this.OnEntityUpgrade);
		this.barracksButton.SetListener(this.OnEntityUpgrade);
		this.goldShopButton.SetListener(this.OnGoldShop);
		this.supplyShopButton.SetListener(this.OnSupplyShop);
		this.gemShopButton.SetListener(this.OnGemShop);
		// The same remove-then-add pattern applies to VillageViewed, so the buttons refresh once
		// each time the village is viewed.
		VillageController.Instance.VillageViewed.RemoveListener(this.UpdateButtons);
		VillageController.Instance.VillageViewed.AddListener(this.UpdateButtons);
	}

	/// <summary>
	/// When this gizmo spawns, set it's generic translational values and update the progress bar.
	/// </summary>
	public void OnSpawn()
	{
		// GizmoSize is read through VillageEntity before the null check below, so OnSpawn needs
		// VillageEntity to be assigned first.
		this.rect.position = this.VillageEntity.GizmoSize.position;
		this.rect.sizeDelta = this.VillageEntity.GizmoSize.sizeDelta;
		if (this.VillageEntity != null) {
			this.progress.UpdateUpgrade(this.VillageEntity.Upgrade);
			this.stars.UpdateCampaign(this.villageEntity.CampaignRule);
		}
	}

	/// <summary>
	/// Opens this menu with animation.
	/// </summary>
	public void Open()
	{
		UpdateBuildingLevelText();
		UpdateButtons();
		this.IsOpen = true;
		this.animator.SetBool("Open", this.IsOpen);
	}

	/// <summary>
	/// Shows all buttons that are usable through this gizmo.
	/// </summary>
	private void UpdateButtons()
	{
		if (this.VillageEntity == null) {
			return;
		}
		var upgradeData = this.VillageEntity.Upgrade;
		if (upgradeData == null) {
			return;
		}
		// This flag is always false here, so the speedup button is always hidden, and the info and
		// upgrade buttons depend only on their other conditions.
		bool isMinigameBuilding = false;
		this.speedupButton.SetActive(isMinigameBuilding && upgradeData.LevelRule.UpgradeTime > 0);
		this.speedupButton.UpdateButton(upgradeData);
		var upgradeType = this.VillageEntity.UpgradeType;
		// Level 0 means the entity is not built yet. Then only the build button can show, and
		// info, upgrade, barracks and wizard tower stay hidden.
		bool anyUpgrade = upgradeData.Level > 0;
		this.barracksButton.SetActive(anyUpgrade && upgradeType == UpgradeType.Unit);
		this.wizardTowerButton.SetActive(anyUpgrade && upgradeType == UpgradeType.Spell);
		this.infoButton.SetActive(!isMinigameBuilding && anyUpgrade);
		this.upgradeButton.SetActive(!isMinigameBuilding && EntityPanel<UpgradePanel>.CanOpen(this.VillageEntity) && upgradeData.Level > 0);
		this.buildButton.SetActive(upgradeData.Level <= 0);
		this.stars.UpdateCampaign(this.villageEntity.CampaignRule);
		this.progress.UpdateUpgrade(this.VillageEntity.Upgrade);
		this.goldShopButton.SetActive(this.villageEntity.IsBuilding && Harvest.Instance.IsCurrencyStorage(upgradeData, Currency.Gold));
		this.supplyShopButton.SetActive(this.villageEntity.IsBuilding && Harvest.Instance.IsCurrencyStorage(upgradeData, Currency.Supply));
		// The gem shop is matched by the GameObject name, so renaming that object in the scene
		// hides its button.
		this.gemShopButton.SetActive(this.villageEntity.IsBuilding && this.villageEntity.name == "GemMine");
		// The pulse markers are recomputed after the button visibility, so each refresh of the
		// buttons also refreshes the pulses.
		UpdatePulsatingButtons(upgradeData);
	}

	private void UpdatePulsatingButtons(Upgrade upgradeData)
	{
		this.PulsatingButton_Info.gameObject.SetActive(false);                                   //Village Info Gizmo
		this.PulsatingButton_Spells.gameObject.SetActive(HasUpgradableSpells);                   //Wizard Tower Gizmo
		this.PulsatingButton_Units.gameObject.SetActive(HasUpgradableUnits());                   //Barracks Gizmo
		this.PulsatingButton_Gold.gameObject.SetActive(false);                                   //Gold Shop Gizmo
		this.PulsatingButton_Mushrooms.gameObject.SetActive(false);                              //Supply Shop Gizmo
		this.PulsatingButton_Gem.gameObject.SetActive(false);                                    //Gem Shop Gizmo

		bool isAnyUpgradable = CanUpgradeBuilding(upgradeData);
		this.PulsatingButton_Upgrade.gameObject.SetActive(isAnyUpgradable);
		// The build pulse shows only for an unbuilt entity (level 0) whose first level is
		// affordable. The upgrade pulse shows whenever the next level is affordable, whatever the
		// level.
		this.PulsatingButton_Build.gameObject.SetActive(isAnyUpgradable && !(upgradeData.Level > 0));
		this.PulsatingButton_SpeedUp.gameObject.SetActive(false);
	}

	//this method was made particularly for the pulsating buttons appearance calculated individually, for the heavies of each unit, because all the path was made .... ¬¬
	private bool CanUpgradeBuilding(Upgrade upgradeData)
	{
		UpgradeLevelRule levelRule;
		UpgradeRule upgradeRule = Upgrades.GetUpgradeRule(upgradeData.UpgradeName);
		bool canUpgradeBuilding = false;

		// Levels is indexed by the current level, so Levels[Level] holds the rule for reaching the
		// next level. For example, level 2 of 5 reads Levels[2].
		if (upgradeRule != null && upgradeData.Level < upgradeRule.Levels.Count) {
			levelRule = upgradeRule.Levels[upgradeData.Level];
			canUpgradeBuilding =
				Upgrades.Instance.UpgradeLevel(levelRule.RequiresUpgrade) >= levelRule.RequiresLevel && // Requires correct upgrade.
				Warchief.WarchiefLevel >= levelRule.RequiresWarchiefLevel && // Requires correct warchief level.
				Currencies.Get(Currency.Gold) >= levelRule.GoldCost && // Requires correct gold amount.
				!(Currencies.Get(Currency.Gems) < levelRule.GemCost); // Requires correct gem amount.
        }
		return canUpgradeBuilding;
	}

	//this method returns if there is any spell upgradable to pulsate the wizard tower building
	private bool HasUpgradableSpells {
		get {
			IEnumerable<UpgradeRule> AllSpells = PlayerEntityService.Selectable(UpgradeType.Spell);

			foreach (var s in AllSpells) {
				int lvl = Upgrades.Instance.UpgradeLevel(s.Name);
				UpgradeRule upgradeRule = Upgrades.GetUpgradeRule(s.Name);
				if (upgradeRule == null) {
					Log.ErrorNullRef("VillageEntityGizmo", "UpgradeRules[" + s.Name + "]", this);
					continue;
				}
				if (lvl >= upgradeRule.Levels.Count) {
					continue;
				}

				UpgradeLevelRule levelRule = upgradeRule.Levels[lvl];
				if (Upgrades.Instance.UpgradeLevel(levelRule.RequiresUpgrade) >= levelRule.RequiresLevel &&
					Warchief.WarchiefLevel >= levelRule.RequiresWarchiefLevel &&
					Currencies.Get(Currency.Gold) >= levelRule.GoldCost &&
					Currencies.Get(Currency.Gems) >= levelRule.GemCost) {
					return true;
				}
			}
			return false;
		}
	}

	/// <summary>
	/// This stops at the first unit that BarracksUnitEntry reports as CanUnlock or CanUpgrade, and
	/// returns false when the list is empty.
	/// </summary>
	private bool HasUpgradableUnits()
	{
		bool hasUnitsToUpgrade = false;
		IEnumerable<UpgradeRule> troops = PlayerEntityService.AllOfType(UpgradeType.Unit);

		foreach (var troop in troops) {
			float cost;
			var availability = BarracksUnitEntry.VerifyAvailability(this, troop, out cost);
			if (availability == BarracksUnitEntry.UnitAvailability.CanUnlock ||
			    availability == BarracksUnitEntry.UnitAvailability.CanUpgrade) {
				hasUnitsToUpgrade = true;
			}

			if (hasUnitsToUpgrade) {
				break;
			}
		}

		return hasUnitsToUpgrade;
	}

	/// <summary>
	/// When the menu gets enabled animate it into 'opened' state. Update the speed-up time and progress bar as well.
	/// </summary>
	public void OnEnable()
	{
		// This reapplies the stored open state, because a re-enabled Animator does not keep the
		// Open parameter set by an earlier Open or Close.
		this.animator.SetBool("Open", this.IsOpen);
		if (this.VillageEntity != null) {
			this.progress.UpdateUpgrade(this.VillageEntity.Upgrade);
			this.stars.UpdateCampaign(this.villageEntity.CampaignRule);
			this.stars.UpdateCampaign(this.villageEntity.CampaignRule);
		}
	}

	/// <summary>
	/// While this menu is opened and the building that is associated with this menu is under upgrade update the progress bar.
	/// </summary>
	public void FixedUpdate()
	{
		// This runs every physics step while the entity is a building, so the bar follows a
		// running upgrade timer even when no event fires.
		if (this.VillageEntity != null && this.VillageEntity.IsBuilding) {
			this.progress.UpdateUpgrade(this.VillageEntity.Upgrade);
		}
	}

	/// <summary>
	/// Close animates this menu into it's 'closed' state.
	/// </summary>
	public void Close()
	{
		this.IsOpen = false;
		this.animator.SetBool("Open", this.IsOpen);
	}

	/// <summary>
	/// Listener for the UpgradeCompleted event. Updates the level text and menu buttons on completion.
	/// </summary>
	/// <param name="upgrade"></param>
	private void UpgradeCompleted(Upgrade upgrade)
	{
		if (upgrade == null) {
			return;
		}
		if (this.VillageEntity == null) {
			return;
		}

		// Upgrade events are raised for every upgrade, so only events whose UpgradeName matches
		// this menu's entity refresh it.
		if (this.VillageEntity.Upgrade != null && this.VillageEntity.Upgrade.UpgradeName == upgrade.UpgradeName) {
			UpdateBuildingLevelText();
			UpdateButtons();
		}
	}

	/// <summary>
	/// Listener for the UpgradeStarted event. Updates the level text and menu buttons when an upgrade is started from the gizmo.
	/// </summary>
	/// <param name="upgrade"></param>
	private void UpgradeStarted(Upgrade upgrade)
	{
		if (upgrade == null || this.VillageEntity == null || this.VillageEntity.Upgrade == null) {
			return;
		}

		if (this.VillageEntity.Upgrade.UpgradeName != upgrade.UpgradeName) {
			return;
		}

		UpdateBuildingLevelText();
		UpdateButtons();
	}

	/// <summary>
	/// Listener for the UpgradeCollected event. Updates the level text and menu buttons when an upgrade is collected from the gizmo.
	/// </summary>
	/// <param name="upgrade"></param>
	private void UpgradeCollected(Upgrade upgrade)
	{
		if (upgrade == null || this.VillageEntity == null || this.VillageEntity.Upgrade == null) {
			return;
		}

		if (this.VillageEntity.Upgrade.UpgradeName != upgrade.UpgradeName) {
			return;
		}

		UpdateBuildingLevelText();
		UpdateButtons();
	}

	/// <summary>
	/// Update the level text with the correct upgrade-prefix and current level.
	/// </summary>
	private void UpdateBuildingLevelText()
	{
		if (this.VillageEntity == null) {
			return;
		}
		this.entityName.Key = this.VillageEntity.NameKey;
		this.entityLevel.text = Upgrades.Instance.FormatedLevelString(this.VillageEntity.Upgrade);
	}

	/// <summary>
	/// Event handler for when the info button is clicked. Opens the info panel.
	/// </summary>
	private void OnInfo()
	{
		CommonButtonFunctionality();

		if (Tutorials.IsCurrentTutorialActionId(LocationType.Village, TrollsModel.TutorialRules.ActionId.OpenInfo)) {
			Tutorials.FinishCurrentTutorial();
		}
		RenderTexture capture = DownscaleAndBlur.Instance.CaptureAndBlur(
			VillageOverlay.Instance.VillageCamera, VillageOverlay.Instance.VillageCamera.pixelWidth / 4,
			VillageOverlay.Instance.VillageCamera.pixelHeight / 4, "UI");

		SceneService.LoadInfo(capture, this.VillageEntity.UpgradeRule, this.VillageEntity.Upgrade.Level);
	}

	/// <summary>
	/// Event handler for when the upgrade button is clicked. Opens the upgrade/unlock panel.
	/// </summary>
	private void OnUpgrade()
	{
		CommonButtonFunctionality();

		if (Tutorials.IsCurrentTutorialActionId(LocationType.Village, TrollsModel.TutorialRules.ActionId.OpenUpgrades)) {
			Tutorials.FinishCurrentTutorial();
		}
		int level = this.VillageEntity.Upgrade.Level;
		// Level 0 opens the unlock flow, and any higher level opens the upgrade flow.
		if (level == 0) {
			SceneService.LoadUnlock(VillageOverlay.Instance.VillageCamera, this.VillageEntity.UpgradeRule, level, null);
		}
		else {
			SceneService.LoadUpgrade(VillageOverlay.Instance.VillageCamera, this.VillageEntity.UpgradeRule, level, null);
		}
	}

	/// <summary>
	/// Event handler for when the entity upgrade button is clicked. Opens the barracks or the entity upgrade panel.
	/// </summary>
	private void OnEntityUpgrade()
	{
		CommonButtonFunctionality();

		if (Tutorials.IsCurrentTutorialActionId(LocationType.Village, TrollsModel.TutorialRules.ActionId.OpenUnits)) {
			Tutorials.FinishCurrentTutorial();
		} else if (Tutorials.IsCurrentTutorialActionId(LocationType.Village, TrollsModel.TutorialRules.ActionId.OpenSpells)) {
			Tutorials.FinishCurrentTutorial();
		}

		// Unit entities open the barracks; every other type, such as the wizard tower, opens the
		// generic entity upgrade scene for that type.
		if (this.VillageEntity.UpgradeType == TrollsModel.Rules.UpgradeType.Unit) {
			SceneService.LoadBarracks(VillageOverlay.Instance.VillageCamera, PlayerEntityService.Location(this.VillageEntity.UpgradeType, false));
		} else {
			SceneService.LoadEntityUpgrade(false, VillageOverlay.Instance.VillageCamera,
				PlayerEntityService.Location(this.VillageEntity.UpgradeType, false), this.VillageEntity.UpgradeType);
		}
	}

	private static void CommonButtonFunctionality()
	{
		Sound.Instance.PlayClick();
	}

	private void OnGoldShop()
	{
		CommonButtonFunctionality();

		if (Tutorials.IsCurrentTutorialActionId(LocationType.Village, TrollsModel.TutorialRules.ActionId.OpenShop)) {
			Tutorials.FinishCurrentTutorial();
		}

		SceneService.LoadGoldShop(VillageOverlay.Instance.VillageCamera);
	}

	private void OnSupplyShop()
	{
		CommonButtonFunctionality();
		SceneService.LoadSupplyShop(VillageOverlay.Instance.VillageCamera);
	}

	private void OnGemShop()
	{
		CommonButtonFunctionality();
		SceneService.LoadGemShop(VillageOverlay.Instance.VillageCamera, 0, null, null, "UI");
	}
}
