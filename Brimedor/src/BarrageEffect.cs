/*
 * Per-tick logic for a duration effect that alternates between two modes. One hits a random point
 * in the stage's total field; the other hits the leftmost enemy viking found through a matcher
 * that is given the list of vikings already hit this round.
 */
using System.Collections.Generic;
using TrollsModel.Rules;
using UnityEngine;

public class BarrageEffect : IEffectLogic {
    public BarrageEffect(DurationEffect state) {
        State = state;
    }

    private DurationEffect State { get; set; }
    private bool targetRandom;

    private readonly List<Unit> hitUnits = new List<Unit>();

    public void Step() {
        if (targetRandom) {
            GameEffects.Instance.ApplyEffect(State.Source, new PositionEffectTarget(RectHelper.RandomValue(Stage.Instance.TotalField)), State.EffectRule, true);
        } else {
            // hitUnits is handed to the matcher. When no viking is found, the list is cleared and
            // the search runs once more, starting a new round.
            var matcher = new UnitSideMatcher(UnitSide.Enemy, TargetingSelectionType.First, null, hitUnits, null);
            var viking = Stage.Instance.Registry.FindLeftmostViking(matcher);

            if (viking != null) {
                hitUnits.Add(viking);
                GameEffects.Instance.ApplyEffect(State.Source, viking.Target, State.EffectRule, true);
            } else {
                hitUnits.Clear();

                viking = Stage.Instance.Registry.FindLeftmostViking(matcher);
                if (viking != null) {
                    hitUnits.Add(viking);
                    GameEffects.Instance.ApplyEffect(State.Source, viking.Target, State.EffectRule, true);
                } else {
                    // With no viking found even after clearing, the tick still lands on a random
                    // point.
                    GameEffects.Instance.ApplyEffect(State.Source, new PositionEffectTarget(RectHelper.RandomValue(Stage.Instance.TotalField)), State.EffectRule, true);
                }
            }
        }

        // Flip the mode for the next Step; because targetRandom starts false, the first Step aims
        // at a viking.
        targetRandom = !targetRandom;
    }
}
