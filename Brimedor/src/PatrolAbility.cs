/*
 * Valid whenever the base check passes. Its action skips the base step, waits one frame in a
 * pausable coroutine and then reports the action finished.
 */
using System.Collections;
using Common.Logging;
using UnityEngine;

public class PatrolAbility : Ability
{
    public PatrolAbility()
    {
    }

    public override bool IsValid(AbilityArgs args)
    {
        if (!base.IsValid(args))
        {
            return false;
        }

        return true;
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
