/*
 * Drops a unit attached to another. The unit is placed at its own x and its parent's y with its
 * rotation reset, it is detached, and the rule's effects are applied.
 */
using System.Collections;
using TrollsModel.Rules;
using UnityEngine;

public class DroppedAbility : Ability {
    public DroppedAbility() { }

    public override bool IsValid(AbilityArgs args) {
        return (Rule.Targeting == null || HasTarget()) && base.IsValid(args);
    }

    private IEnumerator WaitWhile() {
        while (CheckCondition(Rule.While))
            yield return null;

        OnFinishedAction();
    }

    protected override void DoAction() {
        base.DoAction();
        StartPausableCoroutine(Action());
    }

    private IEnumerator Action() {
        var child = Unit;
        // AttachedTo is used without a check, so this action requires the unit to be attached.
        var parent = child.AttachedTo;

        var targetPosition = new Vector2(child.transform.position.x, parent.transform.position.y);
        child.Position = targetPosition;
        child.transform.localRotation = Quaternion.identity;

        parent.DetachUnit();

        GameEffects.Instance.ApplyEffects(Unit.Source, FindTarget(), Rule.Effects);

        if (Rule.While == null) {
            OnFinishedAction();
        } else {
            // The nested coroutine finishes the action only once the While condition stops
            // holding.
            yield return WaitWhile();
        }
    }
}
