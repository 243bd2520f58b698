/*
 * One interface for whatever caused an effect, plus five implementations: a unit, an entity with a
 * caller-given side, a no-source default, a spell at a movable position, and a projectile. Unit
 * and entity sources read position, grid and facing live from their object; the others report
 * fixed or stored values. Unit is null for the no-source, spell and projectile cases, and for an
 * entity that is not a Unit.
 */
using System;
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;

/// <summary>
/// Describes whatever caused an effect, so damage, facing and side can be read the same way whether
/// the cause is a fighter, an object, a spell or a shot.
/// Describes the attacker side of an effect: position, side and damage modifiers.
/// </summary>
public interface IEffectSource {
    /// <summary>
    /// Can be null when the cause is not a unit, so callers must check it before use.
    /// </summary>
    Unit Unit { get; }
    Vector2 Position { get; }
    Vector2 Grid { get; }
    UnitSide Side { get; }
    /// <summary>
    /// Each implementation maps Player to Enemy and Enemy to Player; the no-source default returns
    /// None.
    /// </summary>
    UnitSide EnemySide { get; }
    float DamageBonus { get; }
    Facing Facing { get; }
    float CriticalChance { get; }
    /// <summary>
    /// NoEffectSource and EntityEffectSource report 1; a spell source reports 0 until its setter is
    /// used.
    /// </summary>
    float StarDamageMultiplier { get; }
}

public class UnitEffectSource : IEffectSource {
    /// <summary>
    /// Every property forwards to the unit, so a null unit is rejected here instead of failing on
    /// each later read.
    /// </summary>
    public UnitEffectSource(Unit unit) {
        if (unit == null)
            throw new ArgumentNullException("unit");

        Unit = unit;
    }

    public Unit Unit { get; private set; }

    public UnitSide Side {
        get {
            return Unit.Side;
        }
    }

    /// <summary>
    /// A Player unit yields Enemy, an Enemy unit yields Player, and any other side yields None.
    /// </summary>
    public UnitSide EnemySide {
        get {
            switch (Side) {
                case UnitSide.Player:
                    return UnitSide.Enemy;
                case UnitSide.Enemy:
                    return UnitSide.Player;
                default:
                    return UnitSide.None;
            }
        }
    }

    public Vector2 Position {
        get {
            return Unit.Position;
        }
    }

    public Vector2 Grid {
        get {
            return Unit.Grid;
        }
    }

    public float DamageBonus {
        get {
            return Unit.DamageBonus;
        }
    }

    public Facing Facing {
        get {
            return Unit.Facing;
        }
    }

    /// <summary>
    /// Read from the unit's rule, not from the unit itself.
    /// </summary>
    public float CriticalChance {
        get {
            return Unit.Rule.CriticalChance;
        }
    }

    public float StarDamageMultiplier {
        get {
            return Unit.StarDamageMultipler;
        }
    }

    public override string ToString() {
        return "{Source: Unit=" + Unit + "}";
    }
}

public class EntityEffectSource : IEffectSource {
    /// <summary>
    /// The side comes from the caller, not from the entity.
    /// </summary>
    public EntityEffectSource(Entity entity, UnitSide side) {
        Entity = entity;
        Side = side;
    }

    public Entity Entity { get; private set; }
    public UnitSide Side { get; private set; }

    public Unit Unit {
        get {
            // Null when the entity is not a Unit.
            return Entity as Unit;
        }
    }

    public UnitSide EnemySide {
        get {
            switch (Side) {
                case UnitSide.Player:
                    return UnitSide.Enemy;
                case UnitSide.Enemy:
                    return UnitSide.Player;
                default:
                    return UnitSide.None;
            }
        }
    }

    public Vector2 Position {
        get {
            return Entity.Position;
        }
    }

    public Vector2 Grid {
        get {
            return Entity.Grid;
        }
    }

    /// <summary>
    /// Entity sources get no damage bonus, no critical chance and a multiplier of 1, whatever the
    /// entity.
    /// </summary>
    public float DamageBonus {
        get {
            return 0;
        }
    }

    public Facing Facing {
        get {
            return Entity.Facing;
        }
    }

    public float CriticalChance {
        get {
            return 0;
        }
    }

    public float StarDamageMultiplier {
        get {
            return 1;
        }
    }

    public override string ToString() {
        return "{Source: Entity=" + Entity + "}";
    }
}

public class NoEffectSource : IEffectSource {
    /// <summary>
    /// The private constructor leaves Default as the only instance.
    /// </summary>
    private NoEffectSource() { }

    public static readonly NoEffectSource Default = new NoEffectSource();
    public Unit Unit { get { return null; } }

    public Vector2 Position {
        get {
            return Vector2.zero;
        }
    }

    public Vector2 Grid {
        get {
            // Computed from the zero position each time it is read, not stored.
            return Vector2Helper.ToGrid(Position);
        }
    }

    public UnitSide Side {
        get {
            return UnitSide.None;
        }
    }

    public UnitSide EnemySide {
        get {
            return UnitSide.None;
        }
    }

    public float DamageBonus {
        get {
            return 0;
        }
    }

    public Facing Facing {
        get {
            return Facing.Right;
        }
    }

    public float CriticalChance {
        get {
            return 0;
        }
    }

    public float StarDamageMultiplier {
        get {
            return 1;
        }
    }

    public override string ToString() {
        return "{Source: None}";
    }
}

public class SpellEffectSource : IEffectSource {
    /// <summary>
    /// Default is a single shared instance; calling MoveTo or setting StarDamageMultiplier on it
    /// changes it for every holder.
    /// </summary>
    private SpellEffectSource() { }

    public SpellEffectSource(Vector2 position) {
        Position = position;
        // Grid is cached from the position here and in MoveTo, so the two must always be set
        // together.
        Grid = Vector2Helper.ToGrid(position);
    }

    public static readonly SpellEffectSource Default = new SpellEffectSource();
    public Unit Unit { get { return null; } }
    public Vector2 Position { get; private set; }
    public Vector2 Grid { get; private set; }

    /// <summary>
    /// A spell source always acts for the Player side against Enemy.
    /// </summary>
    public UnitSide Side {
        get {
            return UnitSide.Player;
        }
    }

    public UnitSide EnemySide {
        get {
            return UnitSide.Enemy;
        }
    }

    public float DamageBonus {
        get {
            return 0;
        }
    }

    public Facing Facing {
        get {
            return Facing.Right;
        }
    }

    public float CriticalChance {
        get {
            return 0;
        }
    }

    /// <summary>
    /// It has no initializer, so it stays 0 until a caller assigns it.
    /// </summary>
    public float StarDamageMultiplier {
        get;
        set;
    }

    public void MoveTo(Vector2 position) {
        Position = position;
        Grid = Vector2Helper.ToGrid(position);
    }

    public override string ToString() {
        return "{Source: Spell, Grid=" + Grid + " Position=" + Position + "}";
    }
}
public class ProjectileEffectSource : IEffectSource {
    /// <summary>
    /// Side, bonus, critical chance, facing and multiplier are fixed at creation; only position and
    /// grid follow the projectile.
    /// </summary>
    public ProjectileEffectSource(Projectile projectile,UnitSide side, float damageBonus, float criticalChance, Facing facing, float starDamageMultiplier) {
        Projectile = projectile;
        Side = side;
        DamageBonus = damageBonus;
        CriticalChance = criticalChance;
        Facing = facing;

        StarDamageMultiplier = starDamageMultiplier;
    }

    public Projectile Projectile { get; private set; }
    /// <summary>
    /// Always null; no unit is stored here.
    /// </summary>
    public Unit Unit { get { return null; } }

    public Vector2 Position {
        get {
            return Projectile.Position;
        }
    }

    public Vector2 Grid {
        get {
            return Projectile.Grid;
        }
    }

    public UnitSide Side { get; private set; }
    public Facing Facing { get; private set; }
    public float CriticalChance { get; private set; }
    public float StarDamageMultiplier { get; private set; }
    public float DamageBonus { get; private set; }

    public UnitSide EnemySide {
        get {
            switch (Side) {
                case UnitSide.Player:
                    return UnitSide.Enemy;
                case UnitSide.Enemy:
                    return UnitSide.Player;
                default:
                    return UnitSide.None;
            }
        }
    }

    public override string ToString() {
        return "{Source: Projectile, Grid=" + Grid + " Position=" + Position + "}";
    }
}
