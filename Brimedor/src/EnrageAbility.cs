/// <summary>
/// Does only what the base Ability action does, adding nothing.
/// </summary>
public class EnrageAbility : Ability {
    public EnrageAbility() {}

    protected override void DoAction() {
        base.DoAction();
    }
}
