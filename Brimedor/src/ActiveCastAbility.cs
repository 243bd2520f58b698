/*
 * Slave-priority ability that, after the base action, applies its rule's effects at the position
 * given in its arguments.
 */
using TrollsModel.Rules;

public class ActiveCastAbility : Ability {
    public ActiveCastAbility() {}

    public override AbilityPriority Priority {
        get {
            return AbilityPriority.Slave;
        }
    }

    protected override void DoAction() {
        base.DoAction();

        GameEffects.Instance.ApplyEffects(Unit.Source, new PositionEffectTarget(Args.Position), Rule.Effects);
    }
}
