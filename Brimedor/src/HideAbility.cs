/*
 * Valid only when the base check passes and a target exists. Casting hides the unit; the action
 * waits one frame, shows it again and reports finished.
 */
using System.Collections;

public class HideAbility : Ability
{
    public override bool IsValid(AbilityArgs args)
    {
        if (!base.IsValid(args))
            return false;

        return HasTarget();
    }

    protected override void DoCast()
    {
        base.DoCast();

        Unit.Hidden = true;
    }

    protected override void DoAction()
    {
        base.DoAction();

        StartPausableCoroutine(Action());
    }

    private IEnumerator Action()
    {
        yield return null;

        Unit.Hidden = false;

        OnFinishedAction();
    }
}
