/*
 * Always valid whatever the arguments; its action is just the base action.
 */
using TrollsModel;

public class FreezeVikingsAbility : Ability {
    public FreezeVikingsAbility() {}

    public override bool IsValid(AbilityArgs args) {
        return true;
    }

    protected override void DoAction() {
        base.DoAction();
    }
}
