/*
 * After the base action, hides the ability's unit by setting its Hidden flag.
 */
using TrollsModel.Rules;
using UnityEngine;

public class DigAbility : Ability {
    public DigAbility() {}

    protected override void DoCast() {
        base.DoCast();
    }

    protected override void DoAction() {
        base.DoAction();

        Unit.Hidden = true;
    }
}
