/*
 * Runs the raid action as a coroutine that waits one frame and then calls OnFinishedAction, so the
 * finish always comes on a later frame than DoAction. A speeded flag is set by SpeedUp and cleared
 * by SpeedDown, which an interrupt calls before the base interrupt runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Common.Logging;
using UnityEngine;

public class RaidAbility : Ability
{
    private enum State
    {
        Start,
        FindTarget,
        MoveToTarget,
        Return,
        Finished
    }

    private Vector2 idleGrid;
    /// <summary>
    /// Starts false; only SpeedUp sets it and only SpeedDown clears it.
    /// </summary>
    private bool speeded = false;

    // ------------------------------------------------------------------------------------------------------
    public RaidAbility()
    {
    }

    // ------------------------------------------------------------------------------------------------------
    public override bool IsValid(AbilityArgs args)
    {
        // Validity rests on the base rules alone; no further checks are added.
        if (!base.IsValid(args))
        {
            return false;
        }

        return true;
    }

    private void SpeedUp()
    {
        // The flag makes SpeedUp and SpeedDown idempotent; repeated calls change nothing.
        if (!speeded)
        {
            speeded = true;
        }
    }

    private void SpeedDown()
    {
        if (speeded)
        {
            speeded = false;
        }
    }

    // ------------------------------------------------------------------------------------------------------
    protected override void DoAction()
    {
        // DoAction only starts the coroutine; the finish call comes from Action, not from here.
        StartPausableCoroutine(Action());
    }

    private IEnumerator Action()
    {
        // don't remove this, the call must always finish
        yield return null;
        OnFinishedAction();
    }

    // ------------------------------------------------------------------------------------------------------
    protected override void DoInterrupt()
    {
        // The flag is reset before the base interrupt, whatever state was reached.
        SpeedDown();
        base.DoInterrupt();
    }
}
