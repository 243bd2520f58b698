/*
 * Valid only when the base check passes and a target exists. Casting normalises the index, and the
 * action runs the base action and then Reincarnate. The OnDie override replaces the inherited
 * handler with one that does nothing.
 */
using System.Linq;
using Common.Logging;
using TrollsModel.Rules;
using UnityEngine;


public class ReincarnateAbility : Ability
{
    // ------------------------------------------------------------------------------------------------------
    public ReincarnateAbility()
    {
    }

    // ------------------------------------------------------------------------------------------------------
    public override bool IsValid(AbilityArgs args)
    {
        return base.IsValid(args) && HasTarget();
    }

    protected override void DoCast()
    {
        // A negative index is clamped to 0 before the base cast, so -1 becomes 0 and 2 stays 2.
        Args.Index = Args.Index < 0 ? 0 : Args.Index;
        base.DoCast();
    }

    // ------------------------------------------------------------------------------------------------------
    protected override void DoAction()
    {
        base.DoAction();
        Reincarnate();
    }

    private void Reincarnate()
    {
    }

    public override void OnDie(DeathArgs args)
    {
    }
}
