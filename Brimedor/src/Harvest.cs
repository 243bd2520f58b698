/*
 * Holds the rules for the harvest bar. It asks the login server to harvest one mine or every
 * unlocked mine, adds up pending harvest and storage capacity per currency, and estimates how long
 * mines need to cover a cost. Whether an upgrade counts as a mine or a storage is read from its
 * building level rule, and a missing rule always means no.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using TrollsModel;
using TrollsModel.Rules;
using Brimedor;

/** @class Harvest
		This singleton contains rules and methods relevant to the harvest bar.
	*/
public class Harvest : Singleton<Harvest>
{
	public Harvest()
	{
	}


	public CurrencyValue HarvestUpgrade(Upgrade upgrade)
	{
		var res = upgrade.HarvestAmount;
		// A request is sent only when something is pending, but the amount is returned either way,
		// even when it is zero.
		if (res.Value > 0)
			LoginServer.Execute(
				"Upgrades/Harvest",
				new UpgradeRequest { UpgradeId = upgrade.Id });
		return res;
	}


	/// <summary>
	/// This returns the summed pending amount, not a yes or no answer; for example, two gold mines
	/// holding 30 and 45 give 75.
	/// </summary>
	public int CanHarvest(Currency currencyType)
	{
		var value = 0;
		foreach (var upgrade in Upgrades.CurrentUpgrades)
		{
			var currency = upgrade.HarvestAmount;
			if (currency.Type != currencyType)
				continue;
			value += currency.Value;
		}
		return value;
	}

	public void HarvestAll(TrollsModel.Rules.Currency type)
	{
		// Unlocked upgrade rules are turned into upgrades, and null results are dropped by the
		// filter below. All matching ids go out in one request, which is sent even when the list
		// is empty.
		var upgrades = Brimedor.BuildingService.Instance.UnlockedUpgradeRules.Select(Upgrades.Instance.Upgrade);

		var ids = upgrades
			.Where(upgrade => upgrade != null && IsCurrencyMine(upgrade, type))
			.Select(upgrade => upgrade.Id)
			.ToList();

		LoginServer.Execute(
			"Upgrades/Harvest",
			new UpgradeRequest { UpgradeIds = ids });
	}


	public bool IsMineFull(Upgrade upgrade)
	{
		var levelRule = Brimedor.BuildingService.LevelRule(upgrade);
		return
			levelRule != null &&
				levelRule.Currency != Currency.None &&
				upgrade.HarvestAmount.Value >= levelRule.CurrencyCapacity;
	}

	/// <summary>
	/// The factor is clamped to 0..1. With capacity 200 and factor 0.75, the mine counts as full at
	/// 150, and a factor of 2 still needs 200.
	/// </summary>
	public bool IsMineFull(Upgrade upgrade, Currency type, float factor)
	{
		var levelRule = Brimedor.BuildingService.LevelRule(upgrade);
		return
			levelRule != null &&
				levelRule.Currency == type &&
				upgrade.HarvestAmount.Value >= levelRule.CurrencyCapacity * UnityEngine.Mathf.Clamp01(factor);
	}

	public bool IsCurrencyMine(Upgrade upgrade)
	{
		if (upgrade == null) {
			Log.ErrorNullRef("BuildingService", "upgrade");
			return false;
		}

		var levelRule = Brimedor.BuildingService.LevelRule(upgrade);
		return
			levelRule != null &&
				levelRule.Currency != Currency.None;
	}

	public bool IsCurrencyMine(Upgrade upgrade, Currency currency)
	{
		if (upgrade == null) {
			Log.ErrorNullRef("BuildingService", "upgrade");
			return false;
		}

		var levelRule = Brimedor.BuildingService.LevelRule(upgrade);
		return
			levelRule != null &&
				levelRule.Currency == currency;
	}

	/// <summary>
	/// An upgrade counts as storage when its rule has at least one storage entry.
	/// </summary>
	public bool IsCurrencyStorage(Upgrade upgrade)
	{
		if (upgrade == null) {
			Log.ErrorNullRef("BuildingService", "upgrade");
			return false;
		}

		var levelRule = Brimedor.BuildingService.LevelRule(upgrade);
		return
			levelRule != null &&
				levelRule.Storage != null &&
				levelRule.Storage.Count > 0;
	}

	public bool IsCurrencyStorage(Upgrade upgrade, Currency currency)
	{
		if(upgrade == null) {
			Log.ErrorNullRef("BuildingService", "upgrade");
			return false;
		}

		var levelRule = Brimedor.BuildingService.LevelRule(upgrade);
		return
			levelRule != null &&
				levelRule.Storage != null &&
				levelRule.Storage.Count > 0 &&
				levelRule.Storage.Keys.Any(currencyEntry => currencyEntry == currency);
	}

	/// <summary>
	/// Gems have no cap. For any other currency, storage is summed over every current building
	/// level rule, and buildings with no Storage map are skipped.
	/// </summary>
	public int Storage(Currency currency)
	{
		if (currency == Currency.Gems)
			return Int32.MaxValue;
		var storageAmounts = StorageAmounts(currency);
		return storageAmounts.FindSum();
	}

	private List<int> StorageAmounts(Currency currency)
	{
		return
			(from buildingLevelRule in BuildingService.Instance.CurrentBuildingLevelRules
			let storage = buildingLevelRule.Storage
			where storage != null
			select storage.TryGetValue(currency))
			.ToList();
	}

	/// <summary>
	/// Example: a cost of 500 with 300 pending at 4 per second gives 200 / 4 = 50 seconds. An int
	/// divided by a float gives a float, so if no mine matches, the rate is 0 and the result is
	/// positive infinity.
	/// </summary>
	public float TimeToAmount(int supplyCost, Currency currencyType)
	{
		var sum = 0;
		var totalHarvestRate = 0f;

		foreach (var upgrade in Upgrades.CurrentUpgrades)
		{
			if (upgrade == null)
				continue;

			var harvestAmount = upgrade.HarvestAmount;
			if (harvestAmount.Type != currencyType)
				continue;

			var amount = harvestAmount.Value;
			sum += amount;

			totalHarvestRate += upgrade.CurrentCurrencyPerSecond;
		}

		var missing = supplyCost - sum;
		if (missing <= 0)
			return 0;
		var timeToSecs = missing / totalHarvestRate;

		return timeToSecs;
	}
}
