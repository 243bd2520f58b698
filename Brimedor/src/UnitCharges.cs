/*
 * Counts how many of each named unit have been used against a per-name charge limit, storing each
 * name as a pair of used count and limit.
 */
using System.Collections.Generic;

using TrollsModel.Rules;

public class UnitCharges
{
    public UnitCharges(UnitCharge[] uc)
    {
        // Names must be unique, because Dictionary.Add throws on a duplicate.
        units = new Dictionary<string, int[]>();
        for (var i = 0; i < uc.Length; i++)
        {
            var unit = uc[i];
            units.Add(unit.Name, new int[] { 0, unit.Charges });
        }
    }

    public Dictionary<string, int[]> units { get; private set; }

    public bool CanUseUnit(string unitName)
    {
        if (!units.ContainsKey(unitName))
        {
            UnityEngine.Debug.LogError("No such unit. (" + unitName + ")");
            return false;
        }
        var unitInfo = units[unitName];
        // Usable while the used count is below the limit. With Charges 2, this is true after one
        // use and false after two.
        return unitInfo[0] < unitInfo[1];
    }

    /// <summary>
    /// Returns the new used count, clamped to the limit, or -1 for an unknown name. With Charges 2,
    /// three calls return 1, 2 and 2.
    /// </summary>
    public int UseUnit(string unitName)
    {
        if (!units.ContainsKey(unitName)) { UnityEngine.Debug.LogError("No such unit. (" + unitName + ")"); return -1; }

        var unitInfo = units[unitName];
        unitInfo[0]++;
        if (unitInfo[0] > unitInfo[1]) { unitInfo[0] = unitInfo[1]; }

        return unitInfo[0];
    }

    public void RemoveUnit(string unitName)
    {
        if (!units.ContainsKey(unitName)) { UnityEngine.Debug.LogError("No such unit. (" + unitName + ")"); return; }

        var unitInfo = units[unitName];
        // Gives a charge back, with the used count never going below 0.
        unitInfo[0]--;
        if (unitInfo[0] < 0)
        {
            unitInfo[0] = 0;
        }
    }
}
