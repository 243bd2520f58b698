/*
 * Applies an effect rule repeatedly, at a fixed tick interval, for a set number of ticks. Each
 * tick goes either straight to the target or through custom logic such as a barrage.
 */
using TrollsModel.Rules;
using UnityEngine;

public class DurationEffect {
    public DurationEffect(IEffectSource source, IEffectTarget target, ApplyEffectRule effectRule) {
        var durationRule = effectRule.Duration;

        Source = source;
        Target = target;

        EffectRule = effectRule;

        // Without an initial delay, the first tick comes after one TickDuration and the count
        // starts one lower; for example, Ticks 3 gives two ticks here.
        if (durationRule.InitialDelay > 0) {
            TickTimer = durationRule.InitialDelay;
            TicksRemaining = Mathf.Max(1, durationRule.Ticks);
        } else {
            TickTimer = durationRule.TickDuration;
            TicksRemaining = durationRule.Ticks - 1;
        }

        if (!string.IsNullOrEmpty(durationRule.Logic) && durationRule.Logic == "Barrage")
            Logic = new BarrageEffect(this);
    }

    public bool Expired {
        get {
            return TicksRemaining <= 0;
        }
    }

    public IEffectSource Source { get; private set; }
    public IEffectTarget Target { get; private set; }
    public ApplyEffectRule EffectRule { get; private set; }

    private float TickTimer { get; set; }
    private int TicksRemaining { get; set; }

    private IEffectLogic Logic {
        get;
        set;
    }

    public void Update() {
        TickTimer -= Time.deltaTime;
        if (TickTimer > 0)
            return;

        // Adding instead of resetting carries over any overshoot, so a late frame does not push
        // later ticks back.
        TickTimer += EffectRule.Duration.TickDuration;
        TicksRemaining -= 1;

        if (Logic != null) {
            Logic.Step();
        } else {
            GameEffects.Instance.ApplyEffect(Source, Target, EffectRule, true);
        }
    }
}
