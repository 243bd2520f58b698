/*
 * Contract for a unit filter that matches units, moves to a position, ignores given units, and
 * reports its selection type and side.
 */
using System.Collections.Generic;
using TrollsModel.Rules;
using UnityEngine;

public interface IUnitMatcher
{
    bool Match(Unit unit);
    void MoveTo(Vector2 position);
    void Ignore(IEnumerable<Unit> units);
    TargetingSelectionType Selection { get; }
    UnitSide Side { get; }
}
