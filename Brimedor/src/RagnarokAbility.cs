/*
 * Has no behaviour of its own: validity, cast and action all defer to the base class.
 */
using TrollsModel.Rules;
using UnityEngine;

public class RagnarokAbility : Ability
{
    public RagnarokAbility()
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

    protected override void DoCast()
    {
        base.DoCast();
    }

    protected override void DoAction()
    {
        base.DoAction();
    }
}
