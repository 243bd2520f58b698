/*
 * Plays the ability's visual and, once it completes, finishes the action and applies effects to
 * the unit's target. A ToMeleeVisual is run through its SwitchState coroutine. An ActionVisual
 * plays its clip and the ability waits the clip's length. Any other visual starts nothing.
 */
using System.Collections;

public class PlayAnimationAbility : DefaultAbility
{
    // ---------------------------------------------------------------------------------
    public PlayAnimationAbility()
    {
    }

    // ---------------------------------------------------------------------------------
    protected override void DoAction()
    {
        var visualSpell = Visual as ToMeleeVisual;
        if (visualSpell != null)
        {
            StartPausableCoroutine(Action(visualSpell));
            return;
        }

        // ToMeleeVisual is tested first, so a visual that matched both types would take the melee
        // path.
        var actionVisual = Visual as ActionVisual;
        if (actionVisual != null)
        {
            StartPausableCoroutine(Action(actionVisual));
            return;
        }

    }

    // ------------------------------------------------------------------------------------------------------
    private IEnumerator Action(ToMeleeVisual toMeleeVisual)
    {
        yield return StartCoroutine(toMeleeVisual.SwitchState());
        OnFinishedAction();
        // In both paths, effects are applied after OnFinishedAction, not before.
        ApplyAbilityEffects(Unit.Target);
    }

    // ------------------------------------------------------------------------------------------------------
    private IEnumerator Action(ActionVisual actionVisual)
    {
        // The wait equals the clip's length in seconds, so a 1.2-second clip finishes the action
        // 1.2 seconds after it starts.
        var seconds = actionVisual.Clip.length;
        actionVisual.PausableAnimation.Play(actionVisual.Clip);
        yield return WaitForSeconds(seconds);
        OnFinishedAction();
        ApplyAbilityEffects(Unit.Target);

    }
}
