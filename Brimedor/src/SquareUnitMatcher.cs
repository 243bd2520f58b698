using System.Collections.Generic;
using TrollsModel.Rules;
using UnityEngine;

/// <summary>
/// A side matcher that also needs the unit's bounds to overlap a rectangle. MoveTo moves the
/// rectangle's centre, so the area can follow a projectile.
/// </summary>
public class SquareUnitMatcher : UnitSideMatcher
{
    private Rect bounds;

    public SquareUnitMatcher(Rect bounds, UnitSide side, TargetingSelectionType selection,
        List<string> categories = null, IEnumerable<Unit> ignoreUnits = null)
        : base(side, selection, categories, ignoreUnits)
    {
        this.bounds = bounds;
    }

    public override bool Match(Unit unit)
    {
        return base.Match(unit) && unit.Bounds.Overlaps(bounds);
    }

    public override void MoveTo(Vector2 position)
    {
        bounds.center = position;
    }

    public override string ToString()
    {
        return "{" + Side + ", " + Selection + ", " + bounds + "}";
    }
}
