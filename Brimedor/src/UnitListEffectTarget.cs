using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Several units found around a centre. A zero centre means none was given (range, tri-lane and
/// all-units targeting); the position is then the first unit's.
/// </summary>
public class UnitListEffectTarget : IEffectTarget
{
    private readonly Vector2 center;

    public UnitListEffectTarget(IList<Unit> units, Vector2 center)
    {
        Units = units;
        this.center = center;
    }

    public Unit Unit { get { return Units.Count > 0 ? Units[0] : null; } }

    public IList<Unit> Units { get; private set; }

    public Vector2 Position
    {
        get
        {
            if (center != Vector2.zero || Units.Count == 0)
            {
                return center;
            }
            return Units[0].Position;
        }
    }

    public bool HasTarget { get { return Units.Count > 0; } }

    public int UnitCount { get { return Units.Count; } }

    public Vector2 Grid { get { return Vector2Helper.ToGrid(Position); } }

    public override string ToString()
    {
        return "{Target: Units=" + Units.Count + " Position=" + Position + "}";
    }
}
