/*
 * Building-ready state of an upgrade slot. Initialize enables the button only when some entity of
 * UpgradeType can be upgraded. It shows the barracks object for unit upgrades and the wizard tower
 * otherwise, and it clears the target preview. A click moves the state machine to the off state
 * and asks the upgrade panel to pick a random upgradable entity of that type.
 */
using System;
using Polyglot;
using UnityEngine;
using UnityEngine.UI;
using Brimedor.StateMachine;
using TrollsModel.Rules;

namespace Brimedor.Village
{
	[Serializable]
	public class BuildingReady : CurrentUpgradeState
	{
		[UnityEngine.SerializeField]
		private LocalizedText title;
		[UnityEngine.SerializeField]
		private Button button;
		[UnityEngine.SerializeField]
		private FSMState off;
		[UnityEngine.SerializeField]
		private GameObject wizardTower;
		[UnityEngine.SerializeField]
		private GameObject barracks;

		[NonSerialized]
		private UpgradeType upgradeType;

		public GameObject WizardTower
		{
			get { return wizardTower; }
			set { wizardTower = value; }
		}

		public GameObject Barracks
		{
			get { return barracks; }
			set { barracks = value; }
		}

		public UpgradeType UpgradeType
		{
			get { return upgradeType; }
			set { upgradeType = value; }
		}

		public override void Initialize()
		{
			base.Initialize();

			button.interactable = PlayerEntityService.RandomUpgradableEntityOfType(UpgradeType) != null;

			// Removing the existing listeners first keeps repeated Initialize calls from stacking
			// click handlers.
			button.onClick.RemoveAllListeners();
			button.onClick.AddListener(OnClick);

			title.Key = "AVAILABLE";

			Barracks.SetActive(UpgradeType == UpgradeType.Unit);
			WizardTower.SetActive(!Barracks.activeSelf);

			UpdateTarget(null);
		}
		

		private void OnClick()
		{
			FSMService.Go(off, null);
			Singleton<AvailableUpgradePanel>.Instance.SelectRandomUpgradableEntityOfType(UpgradeType);
		}
	}
}
