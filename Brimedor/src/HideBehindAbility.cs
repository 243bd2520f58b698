/*
 * IsValid returns false whether or not the base check passes. If the action runs anyway, it waits
 * one frame and then finishes.
 */
using System.Collections;

public class HideBehindAbility : Ability
{
    public override bool IsValid(AbilityArgs args)
    {
        if (!base.IsValid(args))
            return false;

        return false;
    }

    protected override void DoAction()
    {
        StartPausableCoroutine(Action());
    }

    private IEnumerator Action()
    {
        yield return null;

        OnFinishedAction();
    }
}
