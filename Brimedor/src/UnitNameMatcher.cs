/*
 * Matches targetable units by exact name and, optionally, by side. The selection type is always
 * Units. MoveTo and Ignore have empty bodies, so position and exclusions have no effect on
 * matching.
 */
using System.Collections.Generic;
using TrollsModel.Rules;
using UnityEngine;

public class UnitNameMatcher : IUnitMatcher
{
    public UnitNameMatcher(UnitSide side, string name)
    {
        Side = side;
        Name = name;
    }

    public string Name { get; private set; }

    public UnitSide Side { get; private set; }

    public TargetingSelectionType Selection { get { return TargetingSelectionType.Units; } }

    public bool Match(Unit unit)
    {
        // UnitSide.None acts as a wildcard for side. The == on strings is ordinal and
        // case-sensitive, so "Troll" does not match "troll", and a null Name matches only units
        // whose Name is also null.
        return (Side == UnitSide.None || Side == unit.Side) && unit.Name == Name && unit.Targetable;
    }

    public void MoveTo(Vector2 position)
    {
    }

    public void Ignore(IEnumerable<Unit> units)
    {
    }
}
