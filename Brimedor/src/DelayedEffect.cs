/*
 * Holds one effect whose application is postponed by the rule's Delay, counted down in seconds
 * through Update.
 */
using TrollsModel.Rules;

public class DelayedEffect {
    public DelayedEffect(IEffectSource source, IEffectTarget target, ITimedRule rule) {
        Rule = rule;
        Source = source;
        Target = target;
        DelayTimer = rule.Delay;
    }

    public bool Expired {
        get {
            return DelayTimer <= 0;
        }
    }

    private IEffectSource Source { get; set; }
    private IEffectTarget Target { get; set; }
    private ITimedRule Rule { get; set; }
    private float DelayTimer { get; set; }

    public void Update(float deltaTime) {
        DelayTimer -= deltaTime;
        // Expired stays true after the delay, so every further Update would apply the effect
        // again; the owner must drop it after its first expiry.
        if (!Expired)
            return;

        GameEffects.Instance.ApplyDelayedEffect(Source, Target, Rule);
    }

    public override string ToString() {
        return Rule + "_" + DelayTimer;
    }
}
