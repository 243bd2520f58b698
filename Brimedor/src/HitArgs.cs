/*
 * Carries the data of one hit to its target: damage, attack and damage types, effect source,
 * attacker and ability, plus critical, mitigated, shield-bypass and one-shot flags and a status
 * effect with its tick count.
 */
using TrollsModel.Rules;

public class HitArgs
{
  public IEffectSource Source;
  public AttackType AttackType;
  public int Damage;
  public Unit Attacker;
  public Ability Ability;
  public bool OneShot;
  public Death Death;
  public StatusEffectMask StatusEffect;
  public int StatusEffectTickCount ;
  public bool IgnoreShield;
  public bool IsCritical;
  public bool IsMitigated;
  public bool TriggerMeleeReflect { get; set; }
  public bool TriggerInjured { get; set; }
  public DamageType DamageType;

  public HitArgs()
  {
  }

  /// <summary>
  /// Enables both the injured and melee-reflect triggers; the parameterless constructor leaves them
  /// false.
  /// </summary>
  public HitArgs(AttackType attackType, bool isOneShot, int damage, Death death, Unit unit, Ability ability)
  {
    AttackType = attackType;
    OneShot = isOneShot;
    Damage = damage;
    Death = death;
    Attacker = unit;
    Ability = ability;
    StatusEffect = StatusEffectMask.None;
    StatusEffectTickCount = 0;
    TriggerInjured = true;
    TriggerMeleeReflect = true;
  }

  public ApplyAttackRule AttackRule { get; set; }

  /// <summary>
  /// OnHit and OnDamage are null while no AttackRule is set.
  /// </summary>
  public OnAttackRule OnHit
  {
    get { return AttackRule != null ? AttackRule.OnHit : null; }
  }

  public OnAttackRule OnDamage
  {
    get { return AttackRule != null ? AttackRule.OnDamage : null; }
  }

  public override string ToString()
  {
    return "HitArgs: (Attacker: " + Attacker + ", Ability: " + Ability + ")";
  }
}
