using System.Collections;
using TrollsModel.Rules;
using UnityEngine;

public class OdinThrowSpearAbility : Ability
{
    public OdinThrowSpearAbility()
    {
    }

    public override bool IsValid(AbilityArgs args)
    {
        return true;
    }

    protected override void DoAction()
    {
        if (Visual)
        {
            // The visual runs once at the start; the coroutine then waits Duration seconds and
            // ends the action.
            Visual.DoAction(this);
        }
        StartPausableCoroutine(Action());
    }

    private void AreaHit()
    {
    }

    private IEnumerator Action()
    {
        yield return WaitForSeconds(Duration);
        OnFinishedAction();
    }
}
