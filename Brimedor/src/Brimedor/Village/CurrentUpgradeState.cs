/*
 * Shared base for the upgrade slot states. Initialize calls Toggle, which hides every inactive
 * object and then shows every active one, so an object listed in both ends up shown. UpdateSource
 * fills the source preview from a village entity's upgrade, or marks it as a worker with zero data
 * when there is no entity. UpdateTarget sets or clears the rule on the target preview.
 */
using System;
using System.Collections.Generic;
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;

namespace Brimedor.Village
{
	[Serializable]
	public class CurrentUpgradeState
	{
		[UnityEngine.SerializeField]
		private List<GameObject> active;
		[UnityEngine.SerializeField]
		private List<GameObject> inactive;
		[UnityEngine.SerializeField]
		private SmallUpgradePreview source;
		[UnityEngine.SerializeField]
		private SmallUpgradePreview target;

		public virtual void Initialize()
		{
			Toggle();
		}

		public void UpdateSource(VillageEntityRule villageEntityRule)
		{
			source.Put();

			if (villageEntityRule != null)
			{
				var rule = Upgrades.UpgradeRule(villageEntityRule.UpgradeName);
				source.UpgradeRule = rule;

				var upgrade = Singleton<Upgrades>.Instance.Upgrade(villageEntityRule.UpgradeName);
				// With no saved upgrade the level is taken as 0.
				var level = upgrade != null ? upgrade.Level : 0;

				source.UpdateData(level, PlayerEntityService.PrefabLevel(rule, level), 0);
			}
			else
			{
				source.IsWorker = true;
				source.UpdateData(0, 0, 0);

			}
		}

		public void UpdateTarget(Upgrade upgrade)
		{
			target.UpgradeRule = upgrade != null ? Upgrades.UpgradeRule(upgrade) : null;
		}

		public void Toggle()
		{
			for (int i = 0; i < inactive.Count; i++)
			{
				GameObject gameObject = inactive[i];
				gameObject.SetActive(false);
			}

			for (int i = 0; i < active.Count; i++)
			{
				GameObject gameObject = active[i];
				gameObject.SetActive(true);
			}
		}
	}
}
