using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A point on the field with no unit; it counts as a target, so area and grid targeting can centre
/// on it. Grid is kept in step with the position.
/// </summary>
public class PositionEffectTarget : IEffectTarget
{
    public PositionEffectTarget(Vector2 position)
    {
        MoveTo(position);
    }

    public Unit Unit { get { return null; } }

    public IList<Unit> Units { get { return NoEffectTarget.Default.Units; } }

    public Vector2 Position { get; private set; }

    public bool HasTarget { get { return true; } }

    public int UnitCount { get { return 0; } }

    public Vector2 Grid { get; private set; }

    public void MoveTo(Vector2 position)
    {
        Position = position;
        Grid = Vector2Helper.ToGrid(position);
    }

    public override string ToString()
    {
        return "{Target: Grid=" + Grid + " Position=" + Position + "}";
    }
}
