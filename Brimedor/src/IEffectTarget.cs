/*
 * Contract for what an effect aims at: one unit, a unit list, a position or a grid value, plus a
 * flag for whether any target exists.
 */
using System.Collections.Generic;
using UnityEngine;

public interface IEffectTarget
{
    Unit Unit { get; }

    IList<Unit> Units { get; }

    Vector2 Position { get; }

    bool HasTarget { get; }

    int UnitCount { get; }

	Vector2 Grid { get; }
}
