/*
 * Describes what the next level of an upgrade would add. FindBonusForUpgrade resolves the upgrade
 * and its next level rule, builds a bonus from that rule's provided upgrades, and passes the bonus
 * to a type-specific step that fills the private-set fields. For buildings, that step uses the
 * differences between the current and next building level rules. A shared empty instance stands in
 * when there is no upgrade or no next level, and ToString renders the result as display lines. The
 * file also holds small data holders and a name lookup over upgrade lists.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Brimedor;
using TrollsModel.Rules;
using UnityEngine;
using Currency = TrollsModel.Rules.Currency;

public class ProvidedUpgrade
{
	public ProvidedUpgrade()
	{
	}
	public string UpgradeName { get; set; }
	public int Level { get; set; }
}

public class CurrencyCount
{
	public CurrencyCount()
	{
	}
	public Currency Type { get; set; }
	public int Count { get; set; }
}

public class UpgradeBonus
{
	/// <summary>
	/// Shared instance returned for missing upgrades or when there is no next level; callers
	/// receive the same object each time.
	/// </summary>
	private static readonly UpgradeBonus Empty = new UpgradeBonus();

	private UpgradeBonus()
	{
		ProvidesUpgrades = new List<ProvidedUpgrade>();
		StorageIncrease = new List<CurrencyCount>();
	}

	private UpgradeBonus(Dictionary<string, int> providedUpgrades)
	{
		// Each dictionary entry becomes one provided upgrade, with the value as its level; null
		// gives an empty list.
		ProvidesUpgrades = new List<ProvidedUpgrade>(providedUpgrades != null ? providedUpgrades.Count : 0);
		if(providedUpgrades != null)
		{
			foreach(KeyValuePair<string, int> pair in providedUpgrades)
			{
				ProvidesUpgrades.Add(new ProvidedUpgrade()
				{
					UpgradeName = pair.Key,
					Level = pair.Value
				});
			}
		}
		StorageIncrease = new List<CurrencyCount>();
	}

	public List<ProvidedUpgrade> ProvidesUpgrades { get; private set; }
	public Currency Currency { get; private set; }
	public int CurrencyCapacityIncrease { get; private set; }
	public float CurrencyPerSecondIncrease { get; private set; }
	public int MojoAtLevelStartIncrease { get; private set; }
	public List<CurrencyCount> StorageIncrease { get; private set; }

	public static UpgradeBonus FindBonusForUpgrade(string upgradeName)
	{
		Upgrade upgrade = Upgrades.Instance.Upgrade(upgradeName);
		return FindBonusForUpgrade(upgrade);
	}

	public static UpgradeBonus FindBonusForUpgrade(Upgrade upgrade)
	{
		if(upgrade == null)
		{
			return Empty;
		}
		UpgradeRule rule = Rules.Upgrades.TryGetValue(upgrade.UpgradeName);
		UpgradeLevelRule nextLevel = Upgrades.FindNextUpgradeLevelRule(upgrade);
		if(nextLevel == null)
		{
			return Empty;
		}

		UpgradeBonus bonus = new UpgradeBonus(nextLevel.ProvidesUpgrades);

		// Only buildings and units get a type-specific step; other upgrade types carry only the
		// provided upgrades.
		if(rule.Type == UpgradeType.Building)
		{
			ApplyBuildingBonuses(bonus, upgrade, rule);
		}

		if(rule.Type == UpgradeType.Unit)
		{
			ApplyUnitBonuses(bonus, upgrade, rule);
		}

		return bonus;
	}

	private static void ApplyBuildingBonuses(UpgradeBonus bonus, Upgrade currentUpgrade, UpgradeRule upgradeRule)
	{
		// A missing current level rule is replaced by a freshly constructed one, so the next
		// level's values are compared against that instance.
		BuildingLevelRule currentLevel = BuildingService.LevelRule(currentUpgrade) ?? new BuildingLevelRule();
		BuildingLevelRule nextLevel = BuildingService.LevelRule(upgradeRule.UpgradedEntityName, currentUpgrade.Level);
		if(nextLevel == null)
		{
			return;
		}

		// Only increases are recorded; capacity 500 to 800 gives 300, while an equal or lower
		// value leaves the field at zero.
		if(nextLevel.CurrencyCapacity > currentLevel.CurrencyCapacity)
		{
			bonus.Currency = nextLevel.Currency;
			bonus.CurrencyCapacityIncrease = nextLevel.CurrencyCapacity - currentLevel.CurrencyCapacity;
		}

		// Either increase sets Currency, and both take it from the next level rule.
		if(nextLevel.CurrencyPerSecond > currentLevel.CurrencyPerSecond)
		{
			bonus.Currency = nextLevel.Currency;
			bonus.CurrencyPerSecondIncrease = nextLevel.CurrencyPerSecond - currentLevel.CurrencyPerSecond;
		}

		if(nextLevel.MojoAtLevelStart > currentLevel.MojoAtLevelStart)
		{
			bonus.MojoAtLevelStartIncrease = nextLevel.MojoAtLevelStart - currentLevel.MojoAtLevelStart;
		}

		// Storage is compared only when both levels have storage data; each currency whose next
		// amount exceeds the current one adds an entry with the difference, e.g. 200 to 350 adds
		// 150.
		if(currentLevel.Storage != null && nextLevel.Storage != null && nextLevel.Storage.Count > 0)
		{
			foreach(KeyValuePair<Currency, int> pair in nextLevel.Storage)
			{
				int amount = currentLevel.Storage.TryGetValue(pair.Key);
				if(pair.Value > amount)
				{
					bonus.StorageIncrease.Add(new CurrencyCount()
					{
						Type = pair.Key,
						Count = pair.Value - amount
					});
				}
			}
		}
	}

	private static void ApplyUnitBonuses(UpgradeBonus bonus, Upgrade currentUpgrade, UpgradeRule upgradeRule)
	{
		UnitLevelRule currentLevel = UnitService.LevelRule(upgradeRule.UpgradedEntityName, currentUpgrade.Level);
		if(currentLevel == null)
		{
			return;
		}


		UnitLevelRule nextLevel = UnitService.LevelRule(upgradeRule.UpgradedEntityName, currentUpgrade.Level + 1);
		if (nextLevel == null)
		{
			return;
		}
	}

	public override string ToString()
	{
		StringBuilder text = new StringBuilder();

		if(ProvidesUpgrades != null)
		{
			for(int index = 0; index < ProvidesUpgrades.Count; index++)
			{
				ProvidedUpgrade upgrade = ProvidesUpgrades[index];
				// Each provided upgrade gets its own line with its name and level.
				text.Append(upgrade.UpgradeName).Append(" Level ").Append(upgrade.Level).AppendLine(string.Empty);
			}
		}

		if(CurrencyPerSecondIncrease > 0)
		{
			// Rates are shown per hour unless that rounds to 1 or less; 0.0002 per second rounds
			// to 1 per hour, so it shows +17 Per Day (0.0002 x 86400 = 17.28).
			int currencyHour = Mathf.RoundToInt(CurrencyPerSecondIncrease * 3600f);
			if(currencyHour <= 1)
			{
				int currencyDay = Mathf.RoundToInt(CurrencyPerSecondIncrease * 3600f * 24f);
				text.Append("+").Append(currencyDay).Append(" ").Append(Currency).AppendLine(" Per Day");
			}
			else
			{
				text.Append("+").Append(currencyHour).Append(" ").Append(Currency).AppendLine(" Per Hour");
			}
		}

		if(CurrencyCapacityIncrease > 0)
		{
			text.Append("+").Append(CurrencyCapacityIncrease).Append(" ").Append(Currency).AppendLine(" Capacity");
		}

		if(MojoAtLevelStartIncrease > 0)
		{
			text.Append("+").Append(MojoAtLevelStartIncrease).AppendLine(" Mojo at Level Start");
		}

		// Storage lines use the currency's enum member name.
		if(StorageIncrease.Count > 0)
		{
			for(int index = 0; index < StorageIncrease.Count; index++)
			{
				CurrencyCount count = StorageIncrease[index];
				text.Append("+")
					.Append(System.Enum.GetName(typeof(Currency), count.Type))
					.Append(" ")
					.Append(count.Count)
					.AppendLine(" Storage");
			}
		}
		return text.ToString();
	}
}

public class RequiredUpgrade
{
	public RequiredUpgrade()
	{
	}
	public Upgrade Upgrade { get; set; }
	public int Level { get; set; }
}

public static class UpgradeCollectionExtension
{
	/// <summary>
	/// Returns the first upgrade whose name matches, skipping null entries and null names, and
	/// returns null when nothing matches; string.Equals makes the match case-sensitive.
	/// </summary>
	public static Upgrade TryGetValue(this List<Upgrade> collection, string name)
	{
		for(int index = 0; index < collection.Count; index++)
		{
			Upgrade upgrade = collection[index];
			if(upgrade == null)
			{
				continue;
			}
			if(upgrade.UpgradeName == null)
			{
				continue;
			}
			if(upgrade.UpgradeName.Equals(name))
			{
				return upgrade;
			}
		}
		return null;
	}
}
