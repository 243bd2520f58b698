/*
 * Its action only runs the base action, and validity and casting come from the base class
 * unchanged.
 */
using TrollsModel.Rules;
using UnityEngine;
using Random = UnityEngine.Random;

public class SummonAbility : Ability
{

    // ------------------------------------------------------------------------------------------------------
    public SummonAbility()
    {
    }

    // ------------------------------------------------------------------------------------------------------
    protected override void DoAction()
    {
        base.DoAction();
    }
}
