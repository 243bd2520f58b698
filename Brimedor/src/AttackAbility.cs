/*
 * Attack that finds a target and applies its rule's effects either once or as a series of
 * continuous ticks.
 */
using System.Collections;
using TrollsModel;
using UnityEngine;

public class AttackAbility : Ability {
    private IEffectTarget target;

    public AttackAbility() {}

    public override bool IsValid(AbilityArgs args) {
        if (!base.IsValid(args))
            return false;

        // A slave-priority troll attack skips the target search here.
        if (Priority == AbilityPriority.Slave && Unit is Troll)
            return true;

        target = FindTarget();
        return target.HasTarget;
    }

    protected override void DoAction() {
        base.DoAction();

        if (Rule.Continuous) {
            StartPausableCoroutine(Action());
        } else {
            // A missing target, or one holding a unit, is searched afresh; otherwise the old
            // target stays unless a new search finds one.
            if (target == null || target.Unit != null) {
                target = FindTarget();
            } else {
                var currentTarget = FindTarget();
                if (currentTarget.HasTarget)
                    target = currentTarget;
            }

            GameEffects.Instance.ApplyEffects(Unit.Source, target, Rule.Effects);

            OnFinishedAction();
        }
    }

    private IEnumerator Action() {
        target = FindTarget();

        // At least one tick runs even if ContinuousTickCount is zero or negative; a count of 3
        // allows up to three ticks.
        for (var ticks = 1; !FinishedAction && target.HasTarget && ticks <= Mathf.Max(Rule.ContinuousTickCount, 1); ticks++) {
            GameEffects.Instance.ApplyEffects(Unit.Source, target, Rule.Effects);

            yield return WaitForSeconds(Rule.ContinuousTickDuration);

            target = FindTarget();
        }

        OnFinishedAction();
    }
}
