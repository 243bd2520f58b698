using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Wraps one unit; position and grid are read live from the unit. It stays a target after the unit
/// dies, so effects triggered by a death still find it; effects skip dead units themselves.
/// </summary>
public class UnitEffectTarget : IEffectTarget
{
    private readonly IList<Unit> units;

    public UnitEffectTarget(Unit unit)
    {
        Unit = unit;
        units = new List<Unit> { unit }.AsReadOnly();
    }

    public Unit Unit { get; private set; }

    public IList<Unit> Units { get { return units; } }

    public Vector2 Position { get { return Unit.Position; } }

    public bool HasTarget { get { return Unit != null; } }

    public int UnitCount { get { return 1; } }

    public Vector2 Grid { get { return Unit.Grid; } }

    public override string ToString()
    {
        return "{Target: Unit=" + Unit + "}";
    }
}
