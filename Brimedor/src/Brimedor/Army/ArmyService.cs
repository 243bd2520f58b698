/*
 * Manages the player's army for the current level: the units, spells and ultimates that fill its
 * slots. The rule comes from the stage's generated level. The saved selection is the ArmyData in
 * GameProgress whose name matches that rule, and it is created from the rule's forced and default
 * entries the first time it is looked up. EnforceArmyRestrictions strips banned entries, puts
 * forced ones first and pads each list to its maximum with empty strings. Select edits a list in
 * place and raises ArmySelectionChanged for each slot it changes. The size and slot-count members
 * read the same lists and limits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;

namespace Brimedor.Army
{
  public class ArmyService : ServiceSingleton<ArmyService>
  {
    public static event Action<TrollsModel.Rules.UpgradeType, int> ArmySelectionChanged;

    /// <summary>
    /// Null when no stage exists, when the stage has no generated level, or when that level sets no
    /// army. There is no fallback to the default rule here.
    /// </summary>
    public static ArmyRule FindCurrentArmyRule
    {
      get
      {
        if (!PausableSingleton<Stage>.HasInstance())
          return (ArmyRule) null;
        if (PausableSingleton<Stage>.Instance.GeneratedLevel == null)
          return (ArmyRule) null;
        ArmyRule army = PausableSingleton<Stage>.Instance.GeneratedLevel.Army;
        return army;
      }
    }

    /// <summary>
    /// Falls back to Rules.Army.Default when the level has no army. Reading this property can save
    /// a new army: if no stored ArmyData has the rule's name, CreateArmy adds one to GameProgress
    /// and marks it dirty.
    /// </summary>
    public static ArmyData FindCurrentArmyData
    {
      get
      {
        if (!PausableSingleton<Stage>.HasInstance())
          return (ArmyData) null;
        GeneratedLevel generatedLevel = PausableSingleton<Stage>.Instance.GeneratedLevel;
        if (generatedLevel == null)
          return (ArmyData) null;
        ArmyRule armyRule = generatedLevel.Army ?? Rules.Army.Default;
        string selectionName = armyRule.Name;
        ArmyData armyData1 = Singleton<GameProgress>.Instance.Armies.Find((Predicate<ArmyData>) (army => army.Name.Equals(selectionName)));
        if (armyData1 == null)
          armyData1 = ArmyService.CreateArmy(armyRule);
        return armyData1;
      }
    }

    /// <summary>
    /// Keep categories are applied before bans, so a rule in a kept category is still removed if it
    /// is also in a banned one. With no current rule, such as a level that sets no army, the list
    /// is returned unfiltered.
    /// </summary>
    public static List<UpgradeRule> GetSelectableEntities(TrollsModel.Rules.UpgradeType type)
    {
      List<UpgradeRule> upgradeRuleList = PlayerEntityService.Selectable(type).ToList();
      ArmyRule currentArmyRule = ArmyService.FindCurrentArmyRule;
      if (currentArmyRule != null)
      {
        string[] bannedCategories = currentArmyRule.BannedCategories;
        string[] keepCategories = currentArmyRule.KeepCategories;
        if (keepCategories != null && keepCategories.Length > 0)
          upgradeRuleList.RemoveAll((Predicate<UpgradeRule>) (rule => !PlayerEntityService.IsAnyCategory(rule, keepCategories)));
        if (bannedCategories != null && bannedCategories.Length > 0)
          upgradeRuleList.RemoveAll((Predicate<UpgradeRule>) (rule => PlayerEntityService.IsAnyCategory(rule, bannedCategories)));
      }
      return upgradeRuleList;
    }

    /// <summary>
    /// Needs a stage with a generated level whose Army is set, because the rule is used without
    /// null checks. Bans are removed before forced entries are added, so a forced entry stays even
    /// if it is banned.
    /// </summary>
    public static void EnforceArmyRestrictions()
    {
      ArmyRule army = PausableSingleton<Stage>.Instance.GeneratedLevel.Army;
      ArmyData armyData = ArmyService.FindCurrentArmyData;
      ArmyService.RemoveBans(army, armyData);
      ArmyService.AddForcedAndCompact(army, armyData);
    }

    private static void AddForcedAndCompact(ArmyRule armyRule, ArmyData armyData)
    {
      string[] forced = armyRule.ForcedUnits;
      // When the rule has unit charges, their names replace ForcedUnits as the forced units.
      if (ArmyService.HasUnitCharges())
        forced = ArmyService.GetForcedUnitsFromUnitCharges();
      ArmyService.AddForcedAndCompact(armyData.Units, forced, armyRule.MaxUnits);
      ArmyService.AddForcedAndCompact(armyData.Spells, armyRule.ForcedSpells, armyRule.MaxSpells);
      ArmyService.AddForcedAndCompact(armyData.Ultimates, armyRule.ForcedUltimates, armyRule.MaxUltimates);
    }

    /// <summary>
    /// Forced entries go first. The other entries follow only if all of them fit; otherwise they
    /// are all dropped. Example with max 4 and forced [a, b]: [c, b, "", d] compacts to [c, b, d],
    /// keeps [c, d] and becomes [a, b, c, d]. [c, d, e] would leave [a, b], padded to [a, b, "",
    /// ""].
    /// </summary>
    private static void AddForcedAndCompact(
      List<string> entities,
      string[] forced,
      int max)
    {
      entities.RemoveAll(new Predicate<string>(string.IsNullOrEmpty));
      if (forced != null && forced.Length > 0)
      {
        if (forced.Length > max)
        {
          Log.Error(nameof (ArmyService), "Trying to force more entities than what's allowed in the army: " + forced.Length + " > " + max);
          // When too many entries are forced, the list is left compacted but not padded.
          return;
        }
        List<string> stringList = entities.FindAll((Predicate<string>) (e => !((IEnumerable<string>) forced).Contains<string>(e)));
        entities.Clear();
        entities.AddRange((IEnumerable<string>) forced);
        if (forced.Length + stringList.Count <= max)
          entities.AddRange((IEnumerable<string>) stringList);
      }
      // Padding only adds entries; a list already longer than max is not shortened.
      while (entities.Count < max)
        entities.Add(string.Empty);
    }

    private static void RemoveBans(ArmyRule armyRule, ArmyData armyData)
    {
      if (armyRule.BannedUnits != null)
        armyData.Units.RemoveAll((Predicate<string>) (entityName => armyRule.BannedUnits.Contains(entityName)));
      if (armyRule.BannedSpells != null)
        armyData.Spells.RemoveAll((Predicate<string>) (entityName => armyRule.BannedSpells.Contains(entityName)));
      if (armyRule.BannedUltimates != null)
        armyData.Ultimates.RemoveAll((Predicate<string>) (entityName => armyRule.BannedUltimates.Contains(entityName)));
      // When banned categories are set, any entry whose rule cannot be found is also removed, and
      // that includes the empty placeholder strings.
      if (armyRule.BannedCategories == null || armyRule.BannedCategories.Length <= 0)
        return;
      armyData.Units.RemoveAll((Predicate<string>) (ruleName =>
      {
        UnitRule rule = string.IsNullOrEmpty(ruleName) ? (UnitRule) null : UnitService.GetRule(ruleName);
        return rule == null || Singleton<UnitService>.Instance.IsAnyCategory(rule, armyRule.BannedCategories);
      }));
      armyData.Spells.RemoveAll((Predicate<string>) (ruleName =>
      {
        SpellRule rule = string.IsNullOrEmpty(ruleName) ? (SpellRule) null : SpellService.GetRule(ruleName);
        return rule == null || Singleton<SpellService>.Instance.IsAnyCategory(rule, armyRule.BannedCategories);
      }));
      // Ultimates are looked up through SpellService, the same way as spells.
      armyData.Ultimates.RemoveAll((Predicate<string>) (ruleName =>
      {
        SpellRule rule = string.IsNullOrEmpty(ruleName) ? (SpellRule) null : SpellService.GetRule(ruleName);
        return rule == null || Singleton<SpellService>.Instance.IsAnyCategory(rule, armyRule.BannedCategories);
      }));
    }

    /// <summary>
    /// These lists are not padded; padding to the maximum happens only in EnforceArmyRestrictions.
    /// </summary>
    public static ArmyData CreateArmy(ArmyRule army)
    {
      string[] forced = army.ForcedUnits;
      if (ArmyService.HasUnitCharges())
        forced = ArmyService.GetForcedUnitsFromUnitCharges();
      ArmyData armyData = new ArmyData()
      {
        Name = army.Name,
        Units = ArmyService.CreateArmyList(army.MaxUnits, forced, army.DefaultUnits, TrollsModel.Rules.UpgradeType.Unit),
        Spells = ArmyService.CreateArmyList(army.MaxSpells, army.ForcedSpells, army.DefaultSpells, TrollsModel.Rules.UpgradeType.Spell),
        Ultimates = ArmyService.CreateArmyList(army.MaxUltimates, army.ForcedUltimates, army.DefaultUltimates, TrollsModel.Rules.UpgradeType.Ultimate)
      };
      Singleton<GameProgress>.Instance.Armies.Add(armyData);
      Singleton<GameProgress>.Instance.SetDirty();
      return armyData;
    }

    /// <summary>
    /// Forced entries are added first, and an error is logged once one no longer fits. Defaults
    /// then fill the remaining room and stop quietly when it is full. Invalid names are logged and
    /// skipped. Example: max 3, forced [a], defaults [b, c, d] gives [a, b, c].
    /// </summary>
    private static List<string> CreateArmyList(
      int maxUpgrades,
      IEnumerable<string> forcedUpgrades,
      IEnumerable<string> defaultUpgrades,
      TrollsModel.Rules.UpgradeType type)
    {
      List<string> stringList = new List<string>();
      if (forcedUpgrades != null)
      {
        foreach (string forcedUpgrade in forcedUpgrades)
        {
          if (stringList.Count >= maxUpgrades)
          {
            Log.Error(nameof (ArmyService), "Not enough room in list for forced upgrade '" + forcedUpgrade + "'");
            break;
          }
          if (!GameProgress.IsUpgradeRuleValid(forcedUpgrade, type))
            Log.Error(nameof (ArmyService), "Invalid UpgradeRule for '" + forcedUpgrade + "' of type '" + type + "'");
          else
            stringList.Add(forcedUpgrade);
        }
      }
      if (defaultUpgrades != null)
      {
        foreach (string defaultUpgrade in defaultUpgrades)
        {
          if (stringList.Count >= maxUpgrades)
            break;
          if (!GameProgress.IsUpgradeRuleValid(defaultUpgrade, type))
            Log.Error(nameof (ArmyService), "Invalid UpgradeRule for '" + defaultUpgrade + "' of type '" + type + "'");
          else
            stringList.Add(defaultUpgrade);
        }
      }
      return stringList;
    }

    /// <summary>
    /// The count includes empty placeholder entries, and each entry is written to the log as an
    /// error. Needs a stage with a generated level, since the army data is used without a null
    /// check.
    /// </summary>
    public static int GetCurrentUnitCount()
    {
      ArmyData armyData = ArmyService.FindCurrentArmyData;
      for (int index = 0; index < armyData.Units.Count; ++index)
        UnityEngine.Debug.LogError((object) ("unit " + index.ToString() + ") " + armyData.Units[index]));
      return armyData.Units.Count;
    }

    /// <summary>
    /// Returns null when there is no army, when the slot at index is empty, or when the name is
    /// missing from Rules.Upgrades. Only the last case is logged.
    /// </summary>
    public static UpgradeRule FindUpgradeRule(TrollsModel.Rules.UpgradeType entityType, int index)
    {
      ArmyData armyData = ArmyService.FindCurrentArmyData;
      if (armyData == null)
        return (UpgradeRule) null;
      string entityName = armyData.GetEntityName(index, entityType);
      if (string.IsNullOrEmpty(entityName))
        return (UpgradeRule) null;
      UpgradeRule upgradeRule = CollectionExtension.TryGetValue<string, UpgradeRule>((IDictionary<string, UpgradeRule>) Rules.Upgrades, entityName);
      if (upgradeRule == null)
        Log.ErrorNullRef(nameof (ArmyService), "EntityName=" + entityName);
      return upgradeRule;
    }

    /// <summary>
    /// The index is checked against the unit list, whatever the rule's type.
    /// </summary>
    public static bool IsSelected(UpgradeRule rule)
    {
      ArmyData armyData = ArmyService.FindCurrentArmyData;
      int ruleIndex = armyData.GetRuleIndex(rule);
      List<string> selection = ArmyService.GetSelection(armyData, TrollsModel.Rules.UpgradeType.Unit);
      return ruleIndex >= 0 && ruleIndex < selection.Count;
    }

    public void Select(
      int slotIndex,
      UpgradeRule rule,
      TrollsModel.Rules.UpgradeType type)
    {
      ArmyData armyData = ArmyService.FindCurrentArmyData;
      int ruleIndex = armyData.GetRuleIndex(rule);
      // Nothing changes when the rule already sits in the target slot.
      if (slotIndex == ruleIndex)
        return;
      List<string> selection = ArmyService.GetSelection(armyData, type);
      // If the rule already sits in another slot, that slot receives this slot's current entry, so
      // the two are swapped rather than duplicated. Nothing is swapped when slotIndex is out of
      // range.
      if (ruleIndex >= 0 && ruleIndex < selection.Count && slotIndex >= 0 && slotIndex < selection.Count)
      {
        string entityName = selection[slotIndex];
        selection[ruleIndex] = entityName;
        this.FireArmySelectionChanged(type, ruleIndex);
      }
      if (slotIndex < 0 || slotIndex >= selection.Count)
        return;
      selection[slotIndex] = rule.UpgradedEntityName;
      this.FireArmySelectionChanged(type, slotIndex);
    }

    private static List<string> GetSelection(
      ArmyData army,
      TrollsModel.Rules.UpgradeType type)
    {
      switch (type)
      {
        case TrollsModel.Rules.UpgradeType.Spell:
          return army.Spells;
        case TrollsModel.Rules.UpgradeType.Ultimate:
          return army.Ultimates;
        default:
          return army.Units;
      }
    }

    /// <summary>
    /// The null check skips the call when nothing is subscribed.
    /// </summary>
    private void FireArmySelectionChanged(TrollsModel.Rules.UpgradeType type, int index)
    {
      if (ArmyService.ArmySelectionChanged == null)
        return;
      ArmyService.ArmySelectionChanged(type, index);
    }

    public static int GetCurrentArmySize(TrollsModel.Rules.UpgradeType entityType)
    {
      ArmyData army = ArmyService.FindCurrentArmyData;
      if (army == null)
        return 0;
      ArmyRule currentArmyRule = ArmyService.FindCurrentArmyRule;
      int max = ArmyService.MaxArmySize(currentArmyRule, entityType);
      List<string> selection = ArmyService.GetSelection(army, entityType);
      // Counts the non-empty entries and clamps the count to the maximum. With no current rule the
      // maximum is 0, so the result is 0. Example: [a, "", b] with MaxUnits 4 gives 2.
      return selection != null ? Mathf.Clamp(selection.CountAll<string>((Predicate<string>) (entity => !string.IsNullOrEmpty(entity))), 0, max) : 0;
    }

    public static int GetMaxArmySize(TrollsModel.Rules.UpgradeType entityType)
    {
      return ArmyService.MaxArmySize(PausableSingleton<Stage>.HasInstance() && PausableSingleton<Stage>.Instance.GeneratedLevel != null ? PausableSingleton<Stage>.Instance.GeneratedLevel.Army : (ArmyRule) null, entityType);
    }

    /// <summary>
    /// Returns 0 for a null rule, or for any type other than unit, spell and ultimate.
    /// </summary>
    private static int MaxArmySize(ArmyRule army, TrollsModel.Rules.UpgradeType entityType)
    {
      if (army == null)
        return 0;
      switch (entityType)
      {
        case TrollsModel.Rules.UpgradeType.Unit:
          return army.MaxUnits;
        case TrollsModel.Rules.UpgradeType.Spell:
          return army.MaxSpells;
        case TrollsModel.Rules.UpgradeType.Ultimate:
          return army.MaxUltimates;
        default:
          return 0;
      }
    }

    public static bool HasUnitCharges()
    {
      ArmyRule currentArmyRule = ArmyService.FindCurrentArmyRule;
      if (currentArmyRule != null && currentArmyRule.UnitCharges != null)
        return currentArmyRule.UnitCharges.Length > 0;
      return false;
    }

    /// <summary>
    /// In this class it is called only after HasUnitCharges returns true, because the current rule
    /// is used directly. Returns one name per charge, in charge order, so repeated names stay
    /// repeated.
    /// </summary>
    public static string[] GetForcedUnitsFromUnitCharges()
    {
      string[] strArray = (string[]) null;
      UnitCharge[] unitCharges = ArmyService.FindCurrentArmyRule.UnitCharges;
      if (unitCharges == null || unitCharges.Length < 1)
        return strArray;
      strArray = new string[unitCharges.Length];
      for (int index = 0; index < unitCharges.Length; ++index)
      {
        UnitCharge unitCharge = unitCharges[index];
        strArray[index] = unitCharge.Name;
      }
      return strArray;
    }

    /// <summary>
    /// Example: 3 selectable units with MaxUnits 5 give 3 slots.
    /// </summary>
    public static int GetMaxSlotCount(TrollsModel.Rules.UpgradeType type)
    {
      return Mathf.Min(ArmyService.GetSelectableEntities(type).Count, ArmyService.GetMaxArmySize(type));
    }

    /// <summary>
    /// Ultimates are left out here and in AllSlotsUsed.
    /// </summary>
    public static int MaxSlotCount => ArmyService.GetMaxSlotCount(TrollsModel.Rules.UpgradeType.Unit) + ArmyService.GetMaxSlotCount(TrollsModel.Rules.UpgradeType.Spell);

    public static bool AllSlotsUsed => ArmyService.GetCurrentArmySize(TrollsModel.Rules.UpgradeType.Unit) + ArmyService.GetCurrentArmySize(TrollsModel.Rules.UpgradeType.Spell) == ArmyService.MaxSlotCount;

    /// <summary>
    /// Drops every saved army, so the next FindCurrentArmyData lookup creates a fresh one from the
    /// rule.
    /// </summary>
    public static void DebugReset()
    {
      Singleton<GameProgress>.Instance.Data.Armies = new List<ArmyData>();
      Singleton<GameProgress>.Instance.SetDirty();
      if (!Singleton<ArmySelection>.HasInstance())
        return;
      Singleton<ArmySelection>.Instance.UpdateLayout();
    }
  }
}
