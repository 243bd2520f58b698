/*
 * Pausable singleton that counts down delayed effects on each update and applies each one when its
 * delay runs out. All pending and active entries are cleared when a level ends.
 */
using System.Collections.Generic;
using TrollsModel.Rules;
using JetBrains.Annotations;

[UsedImplicitly]
public class DelayedEffects : PausableSingleton<DelayedEffects> {
    private readonly List<DelayedEffect> delayedEffects = new List<DelayedEffect>();
    private readonly List<DelayedEffect> newDelayedEffects = new List<DelayedEffect>();
    private readonly List<DelayedEffect> expiredEffects = new List<DelayedEffect>();

    public DelayedEffects() {}

    protected override void Initialize() {
        Stage.LevelEndedEvent += (a0, a1) => Clear();
    }

    private void Clear() {
        delayedEffects.Clear();
        newDelayedEffects.Clear();
    }

    protected override void PausableUpdate() {
        // Entries added since the last update join here, so an Add made during the loop goes to
        // the pending list instead of the list being iterated.
        delayedEffects.AddRange(newDelayedEffects);
        newDelayedEffects.Clear();

        expiredEffects.Clear();

        for (var i = 0; i < delayedEffects.Count; i++) {
            var effect = delayedEffects[i];
            UpdateEffect(effect);
        }

        // Expired entries are removed only after the loop so indices stay valid. An effect applies
        // on the update its timer reaches zero and is gone by the next update.
        for (var i = 0; i < expiredEffects.Count; i++) {
            var expired = expiredEffects[i];
            delayedEffects.Remove(expired);
        }
    }

    private void UpdateEffect(DelayedEffect effect) {
        effect.Update(deltaTime);
        if (effect.Expired)
            expiredEffects.Add(effect);
    }

    public void Add(IEffectSource source, IEffectTarget target, ITimedRule rule) {
        newDelayedEffects.Add(new DelayedEffect(source, target, rule));
    }
}
