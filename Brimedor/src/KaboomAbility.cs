/*
 * Ability that can be used only when the base checks pass and a target exists. Casting detaches
 * the owning unit's item, and the action step runs only the base action. Center reports the owning
 * unit's grid while a unit is attached, and otherwise a value set from outside.
 */
using System.Collections;
using System.Collections.Generic;
using Common.Logging;
using UnityEngine;

public class KaboomAbility : Ability
{
    private IEnumerable<Unit> targets;
    private Vector2 center;

    // ------------------------------------------------------------------------------------------------------
    public KaboomAbility()
    {
    }

    // ------------------------------------------------------------------------------------------------------
    public Vector2 Center
    {
        // While Unit is non-null, its grid takes precedence, so a value written through the setter
        // is returned only when there is no owning unit.
        get
        {
            if (Unit != null)
            {
                return Unit.Grid;
            }
            return center;
        }
        set
        {
            center = value;
        }
    }

    // ------------------------------------------------------------------------------------------------------
    public override bool IsValid(AbilityArgs args)
    {
        return base.IsValid(args) && HasTarget();
    }

    // ------------------------------------------------------------------------------------------------------
    protected override void DoCast()
    {
        base.DoCast();

        // The base cast runs first, and the detach is skipped when no unit owns the ability.
        if (Unit != null) Unit.DetachItem();
    }

    // ------------------------------------------------------------------------------------------------------
    protected override void DoAction()
    {
        base.DoAction();
    }
}
