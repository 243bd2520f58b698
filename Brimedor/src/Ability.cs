using System;
using TrollsModel.Rules;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// One thing a unit can do, run as a component beside the unit's AI, which ticks it every frame.
/// A cast waits ChargeUp plus CastTime, then acts (DoAction) MultiAction times, waiting CastTime
/// again before each further action. An action ends when the ability calls OnFinishedAction or,
/// unless the rule is Continuous, once Duration has passed. FinishTime later the cast is finished,
/// the OnFinished effects apply and the cooldown starts. Attack speed shortens every wait.
/// </summary>
public class Ability : PausableCoroutineBehaviour
{
    /// <summary>
    /// Raised for every ability when a cast starts.
    /// </summary>
    public static event Action<Ability> OnCast;

    private enum Phase
    {
        None,
        Casting,
        Acting,
        Finishing
    }

    private Phase phase;

    private float phaseTime;

    private int actionCount;

    public AbilityRule Rule { get; set; }

    public Unit Unit { get; set; }

    public Visual Visual { get; set; }

    public AbilityArgs Args { get; private set; }

    public bool Disabled { get; set; }

    /// <summary>
    /// Set when a cast finishes; Clear resets it.
    /// </summary>
    public bool Used { get; private set; }

    public bool FinishedCast { get; private set; }

    public bool FinishedAction { get; private set; }

    public IEffectTarget LastTargets { get; private set; }

    public bool IsMovementAbility { get; protected set; }

    public float CurrentCooldown { get; private set; }

    public virtual AbilityPriority Priority
    {
        get { return AbilityPriority.Standard; }
    }

    public bool IsReady
    {
        get { return !Disabled && FinishedCast && CurrentCooldown <= 0; }
    }

    public float Chance
    {
        get { return Rule.Chance; }
    }

    public bool Continuous
    {
        get { return Rule.Continuous; }
    }

    public float Duration
    {
        get { return Rule.Duration; }
    }

    public TargetingFlag VisualFlags
    {
        get { return Rule.Targeting != null ? Rule.Targeting.VisualFlags : TargetingFlag.None; }
    }

    /// <summary>
    /// The unit's speed with its own and the rule's move speed bonus; 0 while the unit cannot move.
    /// </summary>
    public float Speed
    {
        get
        {
            if (!Unit.CanMove)
            {
                return 0f;
            }
            return Unit.BaseSpeed * Mathf.Max(0f, 1f + Unit.MoveSpeedBonus + Rule.MoveSpeedBonus);
        }
    }

    /// <summary>
    /// A bonus of 0.5 makes every wait two thirds as long; the factor never drops below 0.1.
    /// </summary>
    private float AttackSpeedFactor
    {
        get { return Mathf.Max(0.1f, 1f + Unit.AttackSpeedBonus + Rule.AttackSpeedBonus); }
    }

    private float CastTime
    {
        get { return (actionCount == 0 ? Rule.ChargeUp + Rule.CastTime : Rule.CastTime) / AttackSpeedFactor; }
    }

    private float FinishTime
    {
        get { return Rule.FinishTime / AttackSpeedFactor; }
    }

    /// <summary>
    /// Ready to cast again, with the initial cooldown and nothing used or targeted yet.
    /// </summary>
    public void Clear()
    {
        phase = Phase.None;
        phaseTime = 0f;
        actionCount = 0;
        Used = false;
        FinishedCast = true;
        FinishedAction = true;
        Args = new AbilityArgs();
        LastTargets = NoEffectTarget.Default;
        CurrentCooldown = Rule.InitCooldown + Random.Range(0f, Rule.RandomInitCooldown);
    }

    public bool IsValid()
    {
        return IsValid(new AbilityArgs());
    }

    /// <summary>
    /// The rule's condition must hold; a condition marked Once also needs the ability unused.
    /// </summary>
    public virtual bool IsValid(AbilityArgs args)
    {
        var condition = Rule.Condition;
        if (condition != null && condition.Once && Used)
        {
            return false;
        }
        return CheckCondition(condition);
    }

    protected bool CheckCondition(AbilityConditionRule condition)
    {
        if (condition == null)
        {
            return true;
        }

        switch (condition.Type)
        {
            case AbilityConditionType.True:
                return true;
            case AbilityConditionType.False:
                return false;
            case AbilityConditionType.HealthPercentBelow:
                return Unit.HealthPercent < condition.Value;
            case AbilityConditionType.Buffed:
                return Unit.Buffs.HasBuff(condition.BuffName);
            case AbilityConditionType.NotBuffed:
                return !Unit.Buffs.HasBuff(condition.BuffName);
            default:
                return true;
        }
    }

    public void Cast()
    {
        Cast(new AbilityArgs());
    }

    public void Cast(AbilityArgs args)
    {
        Args = args ?? new AbilityArgs();
        phase = Phase.None;
        phaseTime = 0f;
        actionCount = 0;
        FinishedCast = false;
        FinishedAction = false;

        if (Unit.AI != null)
        {
            Unit.AI.GlobalCooldown = Mathf.Max(Unit.AI.GlobalCooldown, Rule.GlobalCooldown);
        }

        if (OnCast != null)
        {
            OnCast(this);
        }

        GameEffects.Instance.ApplyEffects(Unit.Source, Unit.Target, Rule.OnCast);

        DoCast();
    }

    /// <summary>
    /// Starts the wait before the first action; with no wait the action runs at once.
    /// </summary>
    protected virtual void DoCast()
    {
        phase = Phase.Casting;
        phaseTime = 0f;
        if (CastTime <= 0f)
        {
            Act();
        }
    }

    private void Act()
    {
        phase = Phase.Acting;
        phaseTime = 0f;
        actionCount++;
        FinishedAction = false;
        DoAction();
    }

    /// <summary>
    /// Shows the action on the visual; the effects are the subclass's to apply.
    /// </summary>
    protected virtual void DoAction()
    {
        if (Visual)
        {
            Visual.DoAction(this);
        }
    }

    /// <summary>
    /// Ends the current action. The cast moves on to the next action or to its finish; calls after
    /// the first do nothing.
    /// </summary>
    protected void OnFinishedAction()
    {
        if (FinishedAction)
        {
            return;
        }
        FinishedAction = true;
        phaseTime = 0f;

        if (phase == Phase.Acting && actionCount < Rule.MultiAction)
        {
            phase = Phase.Casting;
            if (CastTime <= 0f)
            {
                Act();
            }
            return;
        }

        phase = Phase.Finishing;
        if (FinishTime <= 0f)
        {
            Finish();
        }
    }

    private void Finish()
    {
        phase = Phase.None;
        DoFinish();
        FinishedAction = true;
        FinishedCast = true;
        Used = true;
        StartCooldown();
    }

    /// <summary>
    /// Applies the rule's OnFinished effects.
    /// </summary>
    protected virtual void DoFinish()
    {
        GameEffects.Instance.ApplyEffects(Unit.Source, Unit.Target, Rule.OnFinished);
    }

    private void StartCooldown()
    {
        var cooldown = Rule.Cooldown + Random.Range(0f, Rule.RandomCooldown);
        CurrentCooldown = cooldown * (1f - Unit.CooldownReduction) / AttackSpeedFactor;
    }

    /// <summary>
    /// Stops a cast that has not finished. The cooldown starts only if the ability already acted.
    /// </summary>
    public void Interrupt()
    {
        if (FinishedCast)
        {
            return;
        }
        DoInterrupt();
    }

    protected virtual void DoInterrupt()
    {
        StopAllCoroutines();
        phase = Phase.None;
        FinishedAction = true;
        FinishedCast = true;
        if (actionCount > 0)
        {
            StartCooldown();
        }
    }

    /// <summary>
    /// Called by the AI every frame, disabled or not: runs down the cooldown and moves the cast
    /// through its waits.
    /// </summary>
    public void PausableUpdate()
    {
        var delta = deltaTime;
        if (CurrentCooldown > 0f)
        {
            CurrentCooldown = Mathf.Max(CurrentCooldown - delta, 0f);
        }

        switch (phase)
        {
            case Phase.Casting:
                phaseTime += delta;
                if (phaseTime >= CastTime)
                {
                    Act();
                }
                break;
            case Phase.Acting:
                phaseTime += delta;
                if (!Continuous && phaseTime >= Duration)
                {
                    OnFinishedAction();
                }
                break;
            case Phase.Finishing:
                phaseTime += delta;
                if (phaseTime >= FinishTime)
                {
                    Finish();
                }
                break;
        }
    }

    /// <summary>
    /// Stops whatever the ability is doing; the unit is gone.
    /// </summary>
    public virtual void OnDie(DeathArgs args)
    {
        Interrupt();
        Disabled = true;
    }

    /// <summary>
    /// The rule's targeting from the unit; without targeting, the unit itself.
    /// </summary>
    protected IEffectTarget FindTarget()
    {
        LastTargets = Targeting.FindTarget(Unit.Source, Unit.Target, Rule.Targeting);
        return LastTargets;
    }

    protected Unit FindTargetUnit()
    {
        return FindTarget().Unit;
    }

    protected bool HasTarget()
    {
        return FindTarget().HasTarget;
    }

    public void ApplyAbilityEffects(IEffectTarget target)
    {
        LastTargets = target;
        GameEffects.Instance.ApplyEffects(Unit.Source, target, Rule.Effects);
    }
}
