/*
 * A protobuf record of a named army that holds ordered lists of unit, spell and ultimate entity
 * names, where a slot number is an index into the matching list. GetEntityName reads a name by
 * slot. GetRuleIndex goes the other way: it finds the slot of an upgrade rule's entity through the
 * shared linear search in GetIndex. Without SkipConstructor, the list initializers run on
 * deserialization too, so the lists start empty, not null.
 */
using System.Text;
using System.Collections.Generic;
using TrollsModel.Rules;
using ProtoBuf;


namespace TrollsModel {
  [ProtoContract]
  public class ArmyData : INamedRule {
    [ProtoMember(1)]
    public List<string> Units = new List<string>(5);
    [ProtoMember(2)]
    public string Name { get; set; }
    [ProtoMember(3)]
    public List<string> Spells = new List<string>(2);
    [ProtoMember(4)]
    public List<string> Ultimates = new List<string>(1);

    /// <summary>
    /// Only the upper bound is checked, so slotIndex must be non-negative. An out-of-range slot, or
    /// any other UpgradeType, yields an empty string, not null.
    /// </summary>
    public string GetEntityName(int slotIndex, UpgradeType entityType) {
      string name = string.Empty;
      switch (entityType) {
        case UpgradeType.Unit:
          if (slotIndex < Units.Count) name = Units[slotIndex];
          break;
        case UpgradeType.Spell:
          if (slotIndex < Spells.Count) name = Spells[slotIndex];
          break;
        case UpgradeType.Ultimate:
          if (slotIndex < Ultimates.Count) name = Ultimates[slotIndex];
          break;
      }
      return name;
    }

    /// <summary>
    /// A null rule, or a Type outside the three handled cases, gives -1, the same as a name that
    /// isn't found.
    /// </summary>
    public int GetRuleIndex(UpgradeRule rule) {
      if (rule == null) return -1;
      switch (rule.Type) {
        case UpgradeType.Unit:
          return GetUnitIndex(rule.UpgradedEntityName);
        case UpgradeType.Spell:
          return GetSpellIndex(rule.UpgradedEntityName);
        case UpgradeType.Ultimate:
          return GetUltimateIndex(rule.UpgradedEntityName);
      }
      return -1;
    }

    public int GetUnitIndex(string entityName) {
      return GetIndex(Units, entityName);
    }

    public int GetSpellIndex(string entityName) {
      return GetIndex(Spells, entityName);
    }

    public int GetUltimateIndex(string entityName) {
      return GetIndex(Ultimates, entityName);
    }

    /// <summary>
    /// Returns the first matching position using case-sensitive string equality, skipping null
    /// entries. A null list, a null name or no match gives -1. For example, ["Troll", "Ogre"]
    /// searched for "Ogre" returns 1.
    /// </summary>
    private int GetIndex(List<string> selected, string entityName) {
      if (selected == null) return -1;
      for (int index = 0; index < selected.Count; index ++) {
        string current = selected[index];
        if (current != null && current.Equals(entityName)) {
          return index;
        }
      }
      return -1;
    }

    public override string ToString() {
      // A list that is null is left out of the text entirely.
      StringBuilder sb = new StringBuilder();
      sb.Append("{");
      if (Units != null) {
        sb.Append("Units=[");
        foreach (string s in Units) {
          sb.Append(s).Append(", ");
        }
        sb.Append("], ");
        sb.Length -= 2;
      }
      if (Spells != null) {
        sb.Append("Spells=[");
        foreach (string s in Spells) {
          sb.Append(s).Append(", ");
        }
        sb.Append("], ");
        sb.Length -= 2;
      }
      if (Ultimates != null) {
        sb.Append("Ultimates=[");
        foreach (string s in Ultimates) {
          sb.Append(s).Append(", ");
        }
        sb.Append("], ");
        sb.Length -= 2;
      }
      sb.Append("}");
      return sb.ToString();
    }
  }
}
