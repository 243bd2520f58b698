/// <summary>
/// Runs the base action, then removes itself from its unit's AI.
/// </summary>
public class BlowHornAbility : Ability {
    public BlowHornAbility() {}

    protected override void DoAction() {
        base.DoAction();
        Unit.AI.RemoveAbility(this);
    }
}
