/*
 * Fills a unit info view when an upgrade rule is assigned. The setter looks up the player's
 * upgrade for the rule's entity and clamps its level to at least 1. It writes that level into
 * whichever text and slider widgets are assigned. When the inspector flags are set, it passes the
 * rule and level to the stats and skills panels and shows them.
 */
using Brimedor.Village.UI;
using TrollsModel.Rules;
using UnityEngine;
using UnityEngine.UI;

public class BarracksUnitInfo : MonoBehaviour
{
	private UpgradeRule upgradeRule;

    [UnityEngine.SerializeField] private Text level;
    [UnityEngine.SerializeField] private Slider levelProgress;
    [UnityEngine.SerializeField] private Text potions;
    [UnityEngine.SerializeField] private Text shards;

    [UnityEngine.SerializeField] private bool showStats;
    [UnityEngine.SerializeField] private StatsPanel stats;

    [UnityEngine.SerializeField] private bool showSkills;
    [UnityEngine.SerializeField] private SkillsPanel skills;

	public UpgradeRule UpgradeRule
	{
		get { return upgradeRule; }
		set
		{
			upgradeRule = value;
			var upgrade = Singleton<Upgrades>.Instance.Upgrade(upgradeRule.UpgradedEntityName);
			// A level below 1 is shown as 1, so 0 becomes 1, and the same clamped value is what
			// the panels receive.
			var lvl = Mathf.Clamp(upgrade.Level, 1, int.MaxValue);
			if (level != null)
			{
				level.text = lvl.ToString();
			}
			if (levelProgress != null)
			{
				levelProgress.value = 0.5f;
            }
			if (potions != null)
			{
				potions.text = "0";
            }
            if (shards != null)
			{
				shards.text = "0";
			}
            // Unlike the widgets above, the panels are not null-checked, so turning on a flag
            // requires the matching panel to be assigned.
            if (showStats)
            {
                stats.UpdateLayout(upgradeRule, lvl);
                stats.Show();
            }

            if (showSkills)
            {
                skills.UpdateLayout(upgradeRule, lvl);
                skills.Show();
            }

        }
	}
}
