using TrollsModel.Rules;
using UnityEngine;

/// <summary>
/// How a unit died, handed to the unit's settings, AI and abilities in that order.
/// </summary>
public class DeathArgs
{
    public Death Death;

    public Vector2 Grid;

    public Unit Unit;

    public bool Suicide;
}
