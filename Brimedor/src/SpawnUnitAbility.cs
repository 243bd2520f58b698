/*
 * Finds and caches a target during validation. On cast, it plays the action visual's clip, applies
 * effects to the cached target at once and finishes the action after the clip's length. Validity
 * also requires the target to be something other than NoEffectTarget.Default.
 */
using System.Collections;
using TrollsModel.Rules;
using UnityEngine;

public class SpawnUnitAbility : Ability
{
    private IEffectTarget target;

    // ---------------------------------------------------------------------------------
    public SpawnUnitAbility()
    {
    }
    
    public override bool IsValid(AbilityArgs args)
    {
        // The lookup runs on every validity check and overwrites the cached target, so DoCast uses
        // the result of the latest check.
        target = Targeting.FindTarget(Unit.Source, Unit.Target, Rule.Targeting);
        return base.IsValid(args) && target != NoEffectTarget.Default;
    }

    protected override void DoCast()
    {
        // The base cast is not called here, so with a visual that is not an ActionVisual, casting
        // starts nothing.
        var visualSpell = Visual as ActionVisual;
        if (visualSpell != null)
        {
            StartPausableCoroutine(Action(visualSpell));
            return;
        }
    }

    private IEnumerator Action(ActionVisual actionVisual)
    {
        var seconds = actionVisual.Clip.length;
        actionVisual.PausableAnimation.Play(actionVisual.Clip);
        // Effects land at the start of the clip, not when the action finishes.
        ApplyAbilityEffects(target);
        yield return WaitForSeconds(seconds);
        OnFinishedAction();
    }

    protected override void DoAction()
    {
        base.DoAction();
    }
}
