using TrollsModel.Rules;

/// <summary>
/// Объект снаряда. 
/// </summary>
public abstract class Projectile : Entity
{
  /// <summary>
  /// Сторона пускателя
  /// </summary>
  protected UnitSide Side { get; set; }
  
  /// <summary>
  /// Сопротивленце пускателя
  /// </summary>
  protected UnitSide EnemySide { get; set; }

  /// <summary>
  /// Copied from the caster unit at initialisation; stays 0 when the caster has no unit.
  /// </summary>
  protected float CriticalChance { get; set; }

  protected float DamageBonus { get; set; }

  public abstract void Initialize(IEffectSource caster, IEffectTarget effectTarget, ApplySpawnRule spawn, int rowShift);
}
