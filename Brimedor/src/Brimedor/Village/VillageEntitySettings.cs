using System;
using JetBrains.Annotations;
using Brimedor;
using TrollsModel.Rules;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Brimedor.Village {
	/// <summary>
	/// Village settings are attached to each jagged building (e.g. column) on the RectTransform of an arbitrary entity, such as the TownHall or a Mine. This
	/// class ties into the buildings GameObject structure.
	/// </summary>
	public class VillageEntitySettings : BehaviourExt {
		[SerializeField] private GameObject content; /**< Holds all GameObjects comprising this entity. */
		[SerializeField] private Transform flippedTransform; /**< The object that is flipped. */
		[SerializeField] private Button button; /**< The clickable button this entity provides to the village. */
		[SerializeField] private RectTransform gizmoSize; /**< Point for the Gizmo, which is opened on click. */
		[SerializeField] private Building building; /**< The GameObject containing the Building component, that holds further mesh variations. */
		[SerializeField] private Transform harvestNumberPoint; /**< Harvest number popup location. */
		[SerializeField] private RectTransform upgradeCompletePoint; /**< Completed "Upgrade" RectTransform location. */
		[SerializeField] private Transform statusIconPoint; /**< Status icon location. */
		[SerializeField] private Transform groundPoint; /**< Transform that represents the ground level relative to other entities. */
		[SerializeField] private Transform padlockPoint; /**< Pivoting point for the padlock icon. */
		[SerializeField] private TutorialElement tutorialElement; /**< Tutorial highligh element and arrow attached to this entity. */
		public SignPost signPost;
		[SerializeField] private Animator animator;

		public GameObject Content {
			get { return this.content; }
			set { this.content = value; }
		}

		public Transform FlippedTransform {
			get { return this.flippedTransform; }
			set { this.flippedTransform = value; }
		}

		/// <summary>
		/// Gets or sets the clickable button this village entity provides.
		/// </summary>
		public Button Button {
			get { return this.button; }
			set { this.button = value; }
		}

		/// <summary>
		/// Gets or sets the VillageGizmo RectTransform.
		/// </summary>
		public RectTransform GizmoSize {
			get {
				// A GizmoSize from the current building variant takes precedence, and the
				// serialized gizmoSize is only a fallback.
				if(this.building != null && this.Building.CurrentGizmoSize != null) {
					return this.Building.CurrentGizmoSize;
				}
				return this.gizmoSize;
			}
			set { this.gizmoSize = value; }
		}

		/// <summary>
		/// Gets or sets the building this village entity wraps.
		/// </summary>
		/// <value>The building.</value>
		public Building Building {
			get { return this.building; }
			set { this.building = value; }
		}

		/// <summary>
		/// Point the harvest number animation will be placed at.
		/// </summary>
		/// <value>The harvest number point.</value>
		public Transform HarvestNumberPoint {
			get { return this.harvestNumberPoint; }
			set { this.harvestNumberPoint = value; }
		}
		
		/// <summary>
		/// The upgrade complete point.
		/// </summary>
		/// <value>The upgrade complete point.</value>
		public RectTransform UpgradeCompletePoint {
			get {
				RectTransform completePoint = this.upgradeCompletePoint;
				RectTransform gizmoSize = this.GizmoSize;
				// The complete point is moved under the current GizmoSize on first read and
				// centred there. After that it is returned as it is, until the building's
				// GizmoSize changes.
				if (completePoint.parent == gizmoSize) {
					return completePoint;
				} else {
					completePoint.SetParent(gizmoSize, false);
					completePoint.anchoredPosition = Vector3.zero;
					return completePoint;
				}
			}
			set { this.upgradeCompletePoint = value; }
		}

		/// <summary>
		/// Gets or sets the status icon point.
		/// </summary>
		/// <value>The status icon point.</value>
		public Transform StatusIconPoint {
			get {
				// When no point is assigned, the entity's own Transform is used, so callers always
				// get a Transform. The ground and padlock points below follow the same rule.
				if(this.statusIconPoint == null) {
					return this.Transform;
				} else {
					return this.statusIconPoint;
				}

			}
			set { this.statusIconPoint = value; }
		}

		/// <summary>
		/// Gets or sets the ground point.
		/// </summary>
		/// <value>The ground point.</value>
		public Transform GroundPoint {
			get {
				if(this.groundPoint == null) {
					return this.Transform;
				} else {
					return this.groundPoint;
				}
			}
			set { this.groundPoint = value; }
		}

		/// <summary>
		/// Gets or sets the padlock point.
		/// </summary>
		/// <value>The padlock point.</value>
		public Transform PadlockPoint {
			get {
				if (this.padlockPoint == null) {
					return this.Transform;
				}
				return this.padlockPoint;
			}
			set { this.padlockPoint = value; }
		}

		public TutorialElement TutorialElement {
			get { return this.tutorialElement; }
			set { this.tutorialElement = value; }
		}		

		public Transform ArrowPoint {
			get {
				return this.TutorialElement == null ? this.Transform : this.TutorialElement.ArrowPoint;
			}
		}

		public bool Flipped {
			set {
				if(this.FlippedTransform != null) {
					Vector3 scale = this.FlippedTransform.localScale;
					// Only the sign of x changes, and Abs keeps the magnitude, so setting Flipped
					// to the same value twice leaves the scale unchanged instead of flipping it
					// back.
					Vector3 flippedScale = new Vector3((value ? -1 : 1) * Mathf.Abs(scale.x), scale.y, scale.z);
					this.FlippedTransform.localScale = flippedScale;
					// The status icon point receives the same scale so its icon mirrors with the
					// model. When that point is unset, this scales the entity's own Transform.
					this.StatusIconPoint.localScale = flippedScale;
					if (this.signPost != null) {
						// The sign post scale is rebuilt from its y value, which makes it uniform,
						// and only the x sign follows the flip.
						this.signPost.transform.localScale = new Vector3(this.signPost.transform.localScale.y * flippedScale.x, this.signPost.transform.localScale.y, this.signPost.transform.localScale.y);
					}
				}
			}
		}

		/// <summary>
		/// Updates the resource storage percentage that is visible as a mesh overlay on this arbitrary entity.
		/// </summary>
		/// <param name="percentage">Percentage.</param>
		public void UpdateResourceStorage(float percentage)
		{
			if(this.Building == null) {
				Log.ErrorNullRef("Village", "Building for " + this, this);
				return;
			}
			this.Building.UpdateResourceStorage(percentage);
		}

		/// <summary>
		/// Sets the building mesh and it's colliders active or not active.
		/// </summary>
		/// <param name="isBuildingShowing">Toggle between seeing and not seeing the building.</param>
		public void SetActive(bool isBuildingShowing) {
			this.content.SetActive(isBuildingShowing);
		}

		/// <summary>
		/// Updates the buildings mesh to reflect the correct upgrade state.
		/// </summary>
		/// <param name="level">Level to be set to.</param>
		public void UpdateBuilding(int level) {
			if(this.Building == null) {
				return;
			}
			this.Building.UpdateBuilding(level);
		}
		
		/// <summary>
		/// Plays "Click" animation on the village entity.
		/// Dispatched on VillageController.ClickCallback(RaycastHit, int) as the user clicks a VillageEntity.
		/// </summary>
		public void Select()
		{
			if (this.animator != null)  {
				this.animator.SetTrigger("Select");
			}
		}

		/// <summary>
		/// Decoloring of the village entity; currently has no effect.
		/// </summary>
		/// <param name="decolorAmount">Decolor amount.</param>
		public void SetDecolor(float decolorAmount) {
		}

		/// <summary>
		/// Update the resource storage percentage based on the upgrade rule.
		/// </summary>
		/// <param name="upgrade">Upgrade.</param>
		public void UpdateResourceStorage(Upgrade upgrade) {
			BuildingLevelRule levelRule = BuildingService.LevelRule(upgrade);
			// Storage is shown only for built entities (level above 0) that have a level rule.
			// Unbuilt or unknown entities keep their current display.
			if(upgrade != null && levelRule != null && upgrade.Level > 0) {
				if(Harvest.Instance.IsCurrencyMine(upgrade)) {
					// A mine shows its own stored amount against capacity. For example, 300 of
					// 1200 gives 0.25.
					UpdateResourceStorage(upgrade.CurrencyAmount / (float)levelRule.CurrencyCapacity);
				} else if(Harvest.Instance.IsCurrencyStorage(upgrade)) {
					var storage = levelRule.Storage;
					if(storage != null) {
						// Each storage entry overwrites the previous one, so with several
						// currencies the last entry enumerated is the one shown.
						foreach (var currencyCap in storage) {
							UpdateResourceStorage(Currencies.Get(currencyCap.Key) / (float) currencyCap.Value);
						}
					}
				}
			}
		}

		/// <summary>
		/// Updates the highlight FX depending on the upgrade state of the building.
		/// </summary>
		/// <param name="villageEntity">Village entity.</param>
		public void UpdateHighlightFX(VillageEntity villageEntity) {
			if (this.signPost == null) {
				return;
			}
			if (villageEntity.ComingSoon) {
				return;
			}
			Upgrade upgrade = villageEntity.Upgrade;
			if(upgrade == null) {
				return;
			}
			string upgradeName = upgrade.UpgradeName;
			UpgradeRule upgradeRule = Upgrades.GetUpgradeRule(upgradeName);
			if (upgradeRule == null) {
				Log.Error("Rules", "No upgrade rule found for '" + upgradeName + "'.");
				return;
			}
			int upgradeLevel = upgrade.Level;
			int levelsCount = upgradeRule.Levels.Count;

			bool correctWarchiefLevel = false;
			bool hasGold = false;

			// At the top level both flags stay false, so the sign post is hidden.
			if (upgradeLevel < levelsCount) {
				if (upgradeLevel < 0 || levelsCount == 0) {
					Log.Error("Rules", "Upgrade level " + upgradeLevel + " out of range for '" + upgradeName + "'. Upgrade has " + levelsCount + " levels.");
					return;
				}
				UpgradeLevelRule levelRule = upgradeRule.Levels[upgradeLevel];
				correctWarchiefLevel = Upgrades.Instance.UpgradeLevel(levelRule.RequiresUpgrade) >= levelRule.RequiresLevel && !(Warchief.WarchiefLevel < levelRule.RequiresWarchiefLevel); // Requires correct upgrade.
				hasGold = Currencies.Get(Currency.Gold) >= levelRule.GoldCost;
			}

			// The sign shows once the upgrade and warchief requirements are met. Gold affects only
			// whether the highlight is on, so an unaffordable level still shows its sign, without
			// the highlight.
			if (correctWarchiefLevel) {
				if (upgradeLevel > 0) {
					signPost.ShowUpgradeSign();
				} else {
					signPost.ShowConstructionSign();
				}
				signPost.ShowHighlight(hasGold);
			} else {
				signPost.HideAll();
			}
		}
	}
}
