/*
 * IsValid always returns true. After the base action, the ability applies its effects to a
 * position target built from Args.Grid rather than to a unit.
 */
using TrollsModel.Rules;
using UnityEngine;

public class OdinFreezeAbility : Ability
{
    private const float UnitTargetRadius = 0.45f;

    // ------------------------------------------------------------------------------------------------------
    public OdinFreezeAbility()
    {
    }

    // ------------------------------------------------------------------------------------------------------
    public override bool IsValid(AbilityArgs args)
    {
        return true;
    }

    // ------------------------------------------------------------------------------------------------------
    protected override void DoAction()
    {
        base.DoAction();
        // The target is a position, so the effects are aimed at the cell and not at a specific
        // unit.
        ApplyAbilityEffects(new PositionEffectTarget(Args.Grid));
    }
}
