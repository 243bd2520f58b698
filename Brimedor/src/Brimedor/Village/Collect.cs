/*
 * Ready-to-collect state of an upgrade slot. Setting Upgrade also sets the title to the upgrade's
 * name key. Initialize wires the button and fills both previews, so Upgrade and VillageEntityRule
 * have to be set before it runs. A click loads the collect scene and then collects the upgrade.
 */
using System;
using Polyglot;
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;

namespace Brimedor.Village
{
	[Serializable]
	public class Collect : CurrentUpgradeState
	{
		[UnityEngine.SerializeField]
		private LocalizedText title;
		[UnityEngine.SerializeField]
		private ButtonContent button;
		[UnityEngine.SerializeField]
		private VillageEntityRule villageEntityRule;

		[NonSerialized]
		private Upgrade upgrade;

		public VillageEntityRule VillageEntityRule
		{
			get { return villageEntityRule; }
			set { villageEntityRule = value; }
		}

		public Upgrade Upgrade
		{
			get { return upgrade; }
			set
			{
				upgrade = value;

				if (value != null)
				{
					title.Key = upgrade.NameLocalizationKey;
				}
			}
		}

		public override void Initialize()
		{
			base.Initialize();

			button.SetListener(OnClick);

			UpdateSource(VillageEntityRule);
			UpdateTarget(Upgrade);
		}

		private void OnClick()
		{
			SceneService.LoadCollect(Upgrade, false);
			Singleton<Upgrades>.Instance.CollectUpgrade(Upgrade);
		}
	}
}
