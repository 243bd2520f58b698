/*
 * Routes upgrade queries and actions to the unit, spell, building and ultimate services based on
 * an upgrade rule's type, and lists rules from the global rule table by type flag. The listing
 * methods chain: AllOfType filters the table, and Unlocked and Selectable narrow it further using
 * the upgrade state. The per-rule switches match the type exactly, so a rule whose type holds
 * several flags falls to the default result, such as false, null, 0 or None.
 */
using System.Collections.Generic;
using System.Linq;
using Brimedor;
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;

public static class PlayerEntityService
{
	/// <summary>
	/// A rule matches when its type shares any bit with flag, so combined flags select several
	/// kinds at once; null entries and rules marked ComingSoon are dropped.
	/// </summary>
	public static IEnumerable<UpgradeRule> AllOfType(UpgradeType flag)
	{
		return Rules.Upgrades.Values.Where(
			(rule) => rule != null && ((rule.Type & flag) != 0) && !rule.ComingSoon);
	}

	public static int Count(UpgradeType flag)
	{
		// Each call runs the whole query over the rule table again.
		return AllOfType(flag).Count();
	}

	public static IEnumerable<UpgradeRule> Unlocked(UpgradeType flag)
	{
		return AllOfType(flag).Where(
			rule => Upgrades.Instance.IsUnlocked(rule));
	}

	public static int CountUnlocked(UpgradeType flag)
	{
		return Unlocked(flag).Count();
	}

	public static IEnumerable<UpgradeRule> Selectable(UpgradeType flag)
	{
		// A rule must be unlocked and also pass its owning service's IsSelectable; types outside
		// the four kinds fail that check.
		return AllOfType(flag).Where(
			rule => Upgrades.Instance.IsUnlocked(rule) && IsSelectable(rule));
	}

	public static bool ExistsTargetRule(UpgradeRule rule)
	{
		// Checks whether the entity named by UpgradedEntityName exists in the service for the
		// rule's exact type.
		switch (rule.Type)
		{
			case UpgradeType.Unit:
				return UnitService.Instance.Exists(rule.UpgradedEntityName);
			case UpgradeType.Ultimate:
				return UltimateService.Instance.Exists(rule.UpgradedEntityName);
			case UpgradeType.Spell:
				return SpellService.Instance.Exists(rule.UpgradedEntityName);
			case UpgradeType.Building:
				return BuildingService.Instance.Exists(rule.UpgradedEntityName);
			default:
			    return false;
		}
	}

	public static bool IsSelectable(UpgradeRule upgradeRule)
	{
	    switch (upgradeRule.Type)
	    {
			case UpgradeType.Unit:           return UnitService.Instance.IsSelectable(upgradeRule);
			case UpgradeType.Spell:          return SpellService.Instance.IsSelectable(upgradeRule);
			case UpgradeType.Building:       return BuildingService.Instance.IsSelectable(upgradeRule);
			case UpgradeType.Ultimate:   return UltimateService.Instance.IsSelectable(upgradeRule);
	    }
	    return false;
	}

	public static bool IsCategory(UpgradeRule upgradeRule, string category)
	{
		// Only units and spells have categories here; buildings and ultimates always yield false.
		switch (upgradeRule.Type)
		{
			case UpgradeType.Unit:           return UnitService.Instance.IsCategory(UnitService.Instance.Rule(upgradeRule), category);
			case UpgradeType.Spell:          return SpellService.Instance.IsCategory(SpellService.Instance.Rule(upgradeRule), category);
		}
		return false;
	}

	/// <summary>
	/// Declared as an extension, so it can be called as rule.IsAnyCategory(categories).
	/// </summary>
	public static bool IsAnyCategory(this UpgradeRule upgradeRule, string[] categories)
	{
		switch (upgradeRule.Type)
		{
			case UpgradeType.Unit:           return UnitService.Instance.IsAnyCategory(UnitService.Instance.Rule(upgradeRule), categories);
			case UpgradeType.Spell:          return SpellService.Instance.IsAnyCategory(SpellService.Instance.Rule(upgradeRule), categories);
			default:						 return false;
		}
	}

    public static void SelectPlayerEntity(MonoBehaviour behaviour, Upgrade upgrade)
    {
        // Resolves the rule for the upgrade and loads the entity-upgrade scene at the non-army
        // location for its type, using the village camera.
        UpgradeRule rule = Upgrades.UpgradeRule(upgrade);
        LocationType destination = Location(rule.Type);
        SceneService.LoadEntityUpgrade(false, VillageOverlay.Instance.VillageCamera, destination, rule.Type, true);
	}

    /// <summary>
    /// Buildings map to BuildingUpgrade whether or not armySelection is set. Unknown types map to
    /// None.
    /// </summary>
    public static LocationType Location(UpgradeType type, bool armySelection = false)
    {
        switch (type)
        {
            case UpgradeType.Unit:
                return armySelection ? LocationType.ArmySelectUnit : LocationType.Barracks;
            case UpgradeType.Spell:
				return armySelection ? LocationType.ArmySelectSpell : LocationType.WizardTower;
            case UpgradeType.Building:
				return LocationType.BuildingUpgrade;
            case UpgradeType.Ultimate:
                return armySelection ? LocationType.ArmySelectUltimate : LocationType.WizardTower;
		}
		return LocationType.None;
    }

	private static IEnumerable<Upgrade> GetUpgradablesOrUnlockables(IEnumerable<Upgrade> upgradables, IEnumerable<Upgrade> unlockables)
	{
		// Random.Range with integer bounds excludes the maximum, so it yields 0 or 1; on 1, about
		// half the time, non-empty upgradables are returned, and otherwise unlockables are
		// returned.
		if (Random.Range(0, 2) != 0 && upgradables != null && upgradables.Any())
			return upgradables;
		return unlockables;
	}

	/// <summary>
	/// The chain is else-if, so only the first matching kind in Unit, Spell, Building, Ultimate
	/// order contributes. None always takes the unit branch. Returns null when nothing was
	/// found.
	/// </summary>
	public static Upgrade RandomUpgradableEntityOfType(UpgradeType upgradeType)
	{
		var upgradables = new List<Upgrade>();
		if ((upgradeType & UpgradeType.Unit) != 0 || upgradeType == UpgradeType.None)
			upgradables.AddRange(GetUpgradablesOrUnlockables(Singleton<UnitService>.Instance.UpgradeableUpgrades, Singleton<UnitService>.Instance.UnlockableUpgrades));
		else if ((upgradeType & UpgradeType.Spell) != 0 || upgradeType == UpgradeType.None)
			upgradables.AddRange(GetUpgradablesOrUnlockables(Singleton<SpellService>.Instance.UpgradeableUpgrades, Singleton<SpellService>.Instance.UnlockableUpgrades));
		else if ((upgradeType & UpgradeType.Building) != 0 || upgradeType == UpgradeType.None)
			upgradables.AddRange(GetUpgradablesOrUnlockables(Singleton<BuildingService>.Instance.UpgradeableUpgrades, Singleton<BuildingService>.Instance.UnlockableUpgrades));
		else if ((upgradeType & UpgradeType.Ultimate) != 0 || upgradeType == UpgradeType.None)
			upgradables.AddRange(GetUpgradablesOrUnlockables(Singleton<UltimateService>.Instance.UpgradeableUpgrades, Singleton<UltimateService>.Instance.UnlockableUpgrades));

		// Random() picks an element from the collected list; an empty list yields null instead.
		return upgradables.Count > 0 ? upgradables.Random() : null;
	}
    public static ISortOrder SortableEntity(UpgradeRule upgradeRule)
	{
		switch (upgradeRule.Type)
		{
			case UpgradeType.Unit:        return UnitService.GetRule(upgradeRule);
            case UpgradeType.Spell:       return SpellService.GetRule(upgradeRule);
			case UpgradeType.Building:    return BuildingService.GetRule(upgradeRule);
			case UpgradeType.Ultimate:return SpellService.GetRule(upgradeRule);
		}
		return null;
	}

	public static int PrefabLevel(UpgradeRule upgrade, int upgradeDataLevel)
	{
		// Only buildings have a prefab level, read from the level rule of the player's current
		// building upgrade; other types, or a missing level rule, give 0.
		if (upgrade.Type == UpgradeType.Building)
		{
			var rule = BuildingService.LevelRule(Upgrades.Instance.Upgrade(upgrade));
			return rule != null ? rule.PrefabLevel : 0;
		}
		return 0;
	}

    public static int SortOrder(ISortOrder x, ISortOrder y)
    {
        // Null entries sort after non-null ones; x is checked first, so two nulls compare as 1.
        if (x == null)
            return 1;
        if (y == null)
            return -1;

        return x.SortOrder.CompareTo(y.SortOrder);
    }

	public static int GetCost(UpgradeRule rule)
	{
		// Buildings are not in this switch, so their cost comes back as 0.
		switch (rule.Type)
		{
			case UpgradeType.Unit: return UnitService.GetCost(rule);
			case UpgradeType.Spell: return SpellService.GetCost(rule);
			case UpgradeType.Ultimate: return SpellService.GetCost(rule);
		}
		return 0;
	}

	public static ILevelUpgradeRule GetLevelRule(UpgradeRule upgrade, int level)
	{
		// Looks up the rule for the given level through the service for the type; unmatched types
		// give null.
		switch (upgrade.Type)
		{
			case UpgradeType.Unit:           return UnitService.LevelRule(upgrade, level);
            case UpgradeType.Spell:          return SpellService.LevelRule(upgrade, level);
			case UpgradeType.Building:       return BuildingService.LevelRule(upgrade, level);
			case UpgradeType.Ultimate:   return SpellService.LevelRule(upgrade, level);
		}
		return null;
	}

	public static string GetIconName(UpgradeRule upgrade)
	{
		switch (upgrade.Type)
		{
			// Unmatched types return null, so callers must check for null before loading an icon.
			case UpgradeType.Unit:           return UnitService.GetIconName(upgrade);
			case UpgradeType.Spell:          return SpellService.GetIconName(upgrade);
			case UpgradeType.Building:       return BuildingService.GetIconName(upgrade);
			case UpgradeType.Ultimate:   return SpellService.GetIconName(upgrade);
		}
		return null;
	}

	public static string GetOfferIconName(UpgradeRule upgrade)
	{
		switch (upgrade.Type)
		{
			// Works like GetIconName but asks each service for the offer icon name.
			case UpgradeType.Unit:           return UnitService.GetOfferIconName(upgrade);
			case UpgradeType.Spell:          return SpellService.GetOfferIconName(upgrade);
			case UpgradeType.Building:       return BuildingService.GetOfferIconName(upgrade);
			case UpgradeType.Ultimate:   return SpellService.GetOfferIconName(upgrade);
		}
		return null;
	}
}
