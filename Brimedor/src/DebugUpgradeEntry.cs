/*
 * Shows a "coming soon" marker for an upgrade only when the upgrade and its rule exist and the
 * rule flags it; otherwise the marker is hidden.
 */
using TrollsModel.Rules;
using UnityEngine;
using UnityEngine.UI;

public class DebugUpgradeEntry : BehaviourExt
{
	[SerializeField]
	private GameObject comingSoon;

	public GameObject ComingSoon
	{
		get
		{
			return comingSoon;
		}

		set
		{
			comingSoon = value;
		}
	}

	public void UpdateUpgrade(Upgrade upgrade)
	{
		ComingSoon.SetActive(upgrade != null && upgrade.Rule != null && upgrade.Rule.ComingSoon);
	}
}
