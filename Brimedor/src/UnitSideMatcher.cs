using System.Collections.Generic;
using TrollsModel.Rules;
using UnityEngine;

/// <summary>
/// Matches living, targetable units of a side (None accepts both), optionally only those with one of
/// the categories, outside the ignore list, and on one of the lanes. Position plays no part.
/// </summary>
public class UnitSideMatcher : IUnitMatcher
{
    private readonly List<string> categories;
    private readonly HashSet<Unit> ignored = new HashSet<Unit>();
    private readonly List<int> lanes;

    public UnitSideMatcher(UnitSide side, TargetingSelectionType selection, List<string> categories = null,
        IEnumerable<Unit> ignoreUnits = null, List<int> lanes = null)
    {
        Side = side;
        Selection = selection;
        this.categories = categories;
        this.lanes = lanes;
        if (ignoreUnits != null)
        {
            Ignore(ignoreUnits);
        }
    }

    public UnitSide Side { get; private set; }

    public TargetingSelectionType Selection { get; private set; }

    public virtual bool Match(Unit unit)
    {
        if (unit == null || unit.Dead || !unit.Targetable)
        {
            return false;
        }
        if (Side != UnitSide.None && unit.Side != Side)
        {
            return false;
        }
        if (ignored.Contains(unit))
        {
            return false;
        }
        if (lanes != null && !lanes.Contains(Mathf.RoundToInt(unit.Grid.y)))
        {
            return false;
        }
        return MatchCategories(unit);
    }

    /// <summary>
    /// No categories (null or empty) accepts every unit; otherwise the unit's rule must list one of
    /// them.
    /// </summary>
    private bool MatchCategories(Unit unit)
    {
        if (categories == null || categories.Count == 0)
        {
            return true;
        }
        var unitCategories = unit.UnitRule != null ? unit.UnitRule.Categories : null;
        if (unitCategories == null)
        {
            return false;
        }
        for (var i = 0; i < categories.Count; i++)
        {
            if (unitCategories.Contains(categories[i]))
            {
                return true;
            }
        }
        return false;
    }

    public virtual void MoveTo(Vector2 position)
    {
    }

    public void Ignore(IEnumerable<Unit> units)
    {
        foreach (var unit in units)
        {
            ignored.Add(unit);
        }
    }

    public override string ToString()
    {
        return "{" + Side + ", " + Selection + "}";
    }
}
