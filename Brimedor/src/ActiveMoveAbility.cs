/*
 * Slave-priority movement ability that lets a troll claim a target grid cell through the stage
 * registry's reservations. If another troll already holds that cell and its active movement
 * ability is ready, the two trolls swap places.
 */
using UnityEngine;

public class ActiveMoveAbility : Ability {
    protected const float ChangeFacingThreshold = 0.1f;

    public ActiveMoveAbility() {
        IsMovementAbility = true;
    }

    public override AbilityPriority Priority {
        get {
            return AbilityPriority.Slave;
        }
    }

    public override bool IsValid(AbilityArgs args) {
        if (!base.IsValid(args))
            return false;

        // Vikings skip the reservation check. For any other unit, a troll holding the target cell
        // blocks the move unless that troll can move away itself.
        if (Unit is Viking)
            return true;

        var troll = GetTrollAtTarget(args.Grid);
        if (troll == null)
            return true;

        var ability = troll.AI.ActiveAbility;
        return ability != null && ability.IsMovementAbility && ability.IsReady;
    }

    protected override void DoCast() {
        var troll = Unit as Troll;
        if (troll != null) {
            var targetTroll = GetTrollAtTarget(Args.Grid);
            if (targetTroll == null) {
                // The cell is free, so the casting troll reserves it before the base cast runs.
                Stage.Instance.Registry.Reserve(Args.Grid, troll);
            } else {
                var ability = targetTroll.AI.ActiveAbility;
                if (ability != null && ability.IsMovementAbility) {
                    if (ability.IsReady) {
                        // Drop this troll's own reservation first so the occupant can be cast into
                        // this troll's current cell, then reserve the target.
                        Stage.Instance.Registry.RemoveReservation(troll);

                        ability.Cast(new AbilityArgs { Grid = troll.Grid });
                        Stage.Instance.Registry.Reserve(Args.Grid, troll);
                    }
                } else {
                    // The occupant has no movement ability, so the cast is abandoned without
                    // reaching the base cast.
                    return;
                }
            }
        }

        base.DoCast();
    }

    private Troll GetTrollAtTarget(Vector2 grid) {
        return Stage.Instance.Registry.ReservedGrids.TryGetValue(grid) as Troll;
    }
}
