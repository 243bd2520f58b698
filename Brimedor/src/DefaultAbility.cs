/*
 * Applies its rule's effects to a found target. It finishes at once, or, when the rule has a While
 * condition, only after that condition stops holding.
 */
using System.Collections;
using TrollsModel;
using UnityEngine;

public class DefaultAbility : Ability {
    public DefaultAbility() {}

    public override bool IsValid(AbilityArgs args) {
        // A rule without targeting needs no target to be valid.
        return (Rule.Targeting == null || HasTarget()) && base.IsValid(args);
    }

    protected override void DoAction() {
        base.DoAction();

        GameEffects.Instance.ApplyEffects(Unit.Source, FindTarget(), Rule.Effects);

        if (Rule.While == null) {
            OnFinishedAction();
        } else {
            StartPausableCoroutine(WaitWhile());
        }
    }

    private IEnumerator WaitWhile() {
        while (CheckCondition(Rule.While))
            yield return null;

        OnFinishedAction();
    }
}
