/*
 * Valid only when the base checks pass and the ability is ready.
 */
using UnityEngine;

public class BuffAbility : Ability {
    public BuffAbility() {}

    public override bool IsValid(AbilityArgs args) {
        return base.IsValid(args) && IsReady;
    }

    protected override void DoAction() {
        base.DoAction();
    }
}
