using TrollsModel;
using UnityEngine;

/// <summary>
/// Describes the attacker side of an effect: position, side and damage modifiers.
/// </summary>
public interface IEffectSource
{
    Unit Unit { get; }

    UnitSide Side { get; }

    UnitSide EnemySide { get; }

    Vector2 Position { get; }

    Vector2 Grid { get; }

    float DamageBonus { get; }

    Facing Facing { get; }

    float CriticalChance { get; }

    float StarDamageMultiplier { get; }
}
