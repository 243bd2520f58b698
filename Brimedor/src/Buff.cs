/*
 * Tracks one timed buff on a unit. Update counts TimeLeft down and, for every full second that
 * accumulates, applies each of the rule's damage-over-time or heal-over-time effects to the unit.
 */
using TrollsModel.Rules;

using Brimedor;

public class Buff
{
    public Buff(Unit unit)
    {
        Unit = unit;
    }

    public string Name
    {
        get { return Rule.Name; }
    }

    public Unit Unit { get; private set; }

	public float TimeLeft { get; set;}

    public BuffRule Rule { get; set; }

    float TickTime { get; set; }

    public bool Expired
    {
        // A buff with exactly 0 time left is not yet expired; it expires only after TimeLeft drops
        // below zero.
        get { return TimeLeft < 0; }
    }

    public int Shield { get; set; }

    public void Update(float deltaTime)
    {
        UpdateTickTime (deltaTime);

		TimeLeft -= deltaTime;
    }

    void UpdateTickTime(float deltaTime)
    {
        TickTime += deltaTime;

        // Only one tick is consumed per call. A 2.5-second frame fires once and carries 1.5 over,
        // which fires again on the next Update.
        if (TickTime < 1)
        {
            return;
        }

        TickTime--;

        if(Rule.Effects == null)
        {
            return;
        }

        foreach (var buffEffect in Rule.Effects)
        {
            ApplyBuffEffect(buffEffect);
        }
    }

    void ApplyBuffEffect(BuffEffectRule buffEffectRule)
    {
        // Effect types other than these two are ignored.
        switch(buffEffectRule.Type)
        {
            case BuffEffectType.DamageOverTime:
                ApplyDamageOverTimeEffect(buffEffectRule);
            break;

            case BuffEffectType.HealOverTime:
                ApplyHealOverTimeEffect(buffEffectRule);
            break;
        }
    }

    void ApplyHealOverTimeEffect(BuffEffectRule buffEffectRule)
    {
        Unit.Heal(buffEffectRule.HealPerSecond);
    }

    void ApplyDamageOverTimeEffect(BuffEffectRule buffEffectRule)
    {
        // Each tick deals one second's worth of damage as a separate hit.
        var hitArgs = new HitArgs
        {
            Damage = buffEffectRule.DamagePerSecond,
            Death = buffEffectRule.Death
        };

        Unit.Hit(hitArgs);
    }
}
