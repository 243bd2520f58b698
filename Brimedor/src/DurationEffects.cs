/*
 * Pausable singleton that advances each active duration effect once per update and removes those
 * whose ticks are used up. All entries are cleared when a level ends.
 */
using System.Collections.Generic;
using TrollsModel.Rules;
using JetBrains.Annotations;

public class DurationEffects : PausableSingleton<DurationEffects> {
    private readonly List<DurationEffect> durationEffects = new List<DurationEffect>();
    private readonly List<DurationEffect> newDurationEffects = new List<DurationEffect>();
    private readonly List<DurationEffect> expiredEffects = new List<DurationEffect>();

    public DurationEffects() {}

    protected override void Initialize() {
        Stage.LevelEndedEvent += (a0, a1) => Clear();
    }

    private void Clear() {
        durationEffects.Clear();
        newDurationEffects.Clear();
    }

    protected override void PausableUpdate() {
        // Additions wait in a pending list and join at the start of the next update, so an Add
        // made during the loop never changes the list being iterated.
        durationEffects.AddRange(newDurationEffects);
        newDurationEffects.Clear();

        expiredEffects.Clear();

        for (var i = 0; i < durationEffects.Count; i++) {
            var effect = durationEffects[i];
            effect.Update();

            // Expiry is checked after Update, so an effect's last tick is applied before it is
            // removed.
            if (effect.Expired)
                expiredEffects.Add(effect);
        }

        for (var i = 0; i < expiredEffects.Count; i++) {
            var expired = expiredEffects[i];
            durationEffects.Remove(expired);
        }
    }

    public void Add(DurationEffect durationEffect) {
        newDurationEffects.Add(durationEffect);
    }
}
