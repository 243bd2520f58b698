/*
 * IsValid always returns true. After the base action, the ability waits one frame in a pausable
 * coroutine and then reports the action finished.
 */
using System.Collections;
using TrollsModel.Rules;
using UnityEngine;

public class OdinSendRavenAbility : Ability
{
    public OdinSendRavenAbility()
    {
    }

    public override bool IsValid(AbilityArgs args)
    {
        return true;
    }

    protected override void DoAction()
    {
        base.DoAction();
        StartPausableCoroutine(Action());
    }

    private IEnumerator Action()
    {
        yield return null;
        OnFinishedAction();
    }
}
