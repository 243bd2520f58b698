/*
 * Accepts any arguments. Its action waits one frame in a pausable coroutine and then reports
 * itself finished; interrupting defers entirely to the base ability.
 */
using System.Collections;

public class GimpShowOffAbility : Ability
{
    private enum State
    {
        Start,
        Move,
        Kill,
        Finished,
    }

    public override bool IsValid(AbilityArgs args)
    {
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

    protected override void DoInterrupt()
    {
        base.DoInterrupt();
    }
}
