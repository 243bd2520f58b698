using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Stands for no target: no unit, an empty unit list, the origin as position. The shared Default is
/// what targeting returns when nothing is found.
/// </summary>
public class NoEffectTarget : IEffectTarget
{
    private static readonly IList<Unit> NoUnits = new List<Unit>().AsReadOnly();

    private NoEffectTarget() { }

    public static readonly NoEffectTarget Default = new NoEffectTarget();

    public Unit Unit { get { return null; } }

    public IList<Unit> Units { get { return NoUnits; } }

    public Vector2 Position { get { return Vector2.zero; } }

    public bool HasTarget { get { return false; } }

    public int UnitCount { get { return 0; } }

    public Vector2 Grid { get { return Vector2Helper.ToGrid(Position); } }

    public override string ToString()
    {
        return "{Target: None}";
    }
}
