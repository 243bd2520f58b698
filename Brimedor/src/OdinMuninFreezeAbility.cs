/*
 * Chains two sibling abilities taken from the same game object. It first casts
 * OdinSendRavenAbility toward the target's cell and waits for that cast to finish. It then casts
 * OdinFreezeAbility at the same cell and waits for both its action and its cast. Progress is kept
 * in Args.State, so a run that enters at Freeze skips the raven stage, and interrupting this
 * ability interrupts whichever child has been fetched.
 */
using System.Collections;
using UnityEngine;

public class OdinMuninFreezeAbility : Ability
{
    private enum State
    {
        Start,
        Freeze,
        Finished
    }

    private Ability sendRaven;
    private Ability freeze;

    // ------------------------------------------------------------------------------------------------------
    public OdinMuninFreezeAbility()
    {
    }

    public override bool IsValid(AbilityArgs args)
    {
        // Valid only when the base check passes and Targeting.FindTarget reports a target for this
        // rule's targeting settings.
        return base.IsValid(args) && Targeting.FindTarget(Unit.Source, Unit.Target, Rule.Targeting).HasTarget;
    }

    protected override void DoCast()
    {
        // Pins Args.Grid to the chosen target's cell before the base cast, so both stages aim
        // where the target stood at cast time.
        var target = FindTargetUnit();
        Args.Grid = target.Grid;
        base.DoCast();
    }

    // ------------------------------------------------------------------------------------------------------
    protected override void DoAction()
    {
        base.DoAction();
        StartPausableCoroutine(Action());
    }

    private IEnumerator Action()
    {
        // The stage is advanced to Freeze before the raven wait, so the freeze block below runs
        // next in this same coroutine.
        if (Args.State == (int) State.Start)
        {
            Args.State = (int) State.Freeze;
            Args.Position = Args.Grid;

            sendRaven = Unit.GetComponent<OdinSendRavenAbility>();
            var args = new AbilityArgs {Index = 1, Position = Args.Position};
            sendRaven.Cast(args);
            while (!sendRaven.FinishedCast)
            {
                yield return null;
            }
        }

        if (Args.State == (int) State.Freeze)
        {
            freeze = Unit.GetComponent<OdinFreezeAbility>();
            freeze.Cast(new AbilityArgs {Position = Args.Position, Grid = Args.Grid});
            while (!freeze.FinishedAction)
            {
                yield return null;
            }
            // State becomes Finished as soon as the freeze action ends, while its cast may still
            // be running.
            Args.State = (int) State.Finished;

            while (!freeze.FinishedCast)
            {
                yield return null;
            }
        }

        OnFinishedAction();
    }

    // ------------------------------------------------------------------------------------------------------
    protected override void DoInterrupt()
    {
        // Only children that have already been fetched, and so are non-null, are interrupted, and
        // this happens before the base interrupt.
        if (sendRaven) sendRaven.Interrupt();
        if (freeze) freeze.Interrupt();
        base.DoInterrupt();
    }
}
