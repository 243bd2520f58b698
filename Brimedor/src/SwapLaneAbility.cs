/*
 * Moves the unit into another lane by handing the travel to the unit's MoveToPointAbility, then
 * applies effects to the unit's target and finishes. The rule's swap-lane mode picks the lane: a
 * random lane in a range, the lane of a target found during validation, or by default a
 * neighbouring lane. In EnemyLane mode IsValid must run before the action, because it caches the
 * target that Action reads. Interrupting this ability also interrupts the move it started.
 */
using System.Collections;
using System.Linq;
using UnityEngine;

public class SwapLaneAbility : Ability
{
    private Ability move;
    private IEffectTarget target;

    // ------------------------------------------------------------------------------------------------------
    public SwapLaneAbility()
    {
    }

    // ------------------------------------------------------------------------------------------------------
    public override bool IsValid(AbilityArgs args)
    {
        if (!base.IsValid(args))
        {
            return false;
        }

        // Validation only looks for a target in EnemyLane mode, and every other mode stays valid
        // once the base check passes.
        var param = Rule.SwapLaneParameters;
        if (param != null && param.Mode == TrollsModel.Rules.AbilityParametersSwapLaneRule.AbilityParametersSwapLaneMode.EnemyLane)
        {
            // In EnemyLane mode the found target is cached here and read in Action, so validation
            // must come first.
            target = FindTarget();

            return target.HasTarget;
        }

        return true;
    }

    // ------------------------------------------------------------------------------------------------------
    protected override void DoAction()
    {
        StartPausableCoroutine(Action());
    }
    
    // ------------------------------------------------------------------------------------------------------
    private IEnumerator Action()
    {
        var fromLane = (int)Unit.Grid.y;
        var param = Rule.SwapLaneParameters;
        int toLane;
        // Without a parameter rule the mode is Default.
        switch (param == null ? TrollsModel.Rules.AbilityParametersSwapLaneRule.AbilityParametersSwapLaneMode.Default : param.Mode)
        {
            case TrollsModel.Rules.AbilityParametersSwapLaneRule.AbilityParametersSwapLaneMode.LaneRange:
                var minLane = param == null ? (int) PausableSingleton<Stage>.Instance.TotalField.yMin : param.MinLane;
                var maxLane = param == null ? (int)PausableSingleton<Stage>.Instance.TotalField.yMax : param.MaxLane;
                // Random.Range with int bounds excludes the upper bound, hence the + 1, so MinLane
                // 1 and MaxLane 3 give 1, 2 or 3.
                toLane = Random.Range(minLane, maxLane + 1);
                break;
            case TrollsModel.Rules.AbilityParametersSwapLaneRule.AbilityParametersSwapLaneMode.EnemyLane:
                // Uses the cached target's row, floored, so a grid y of 2.7 gives lane 2.
                toLane = Mathf.FloorToInt(target.Unit.Grid.y);
                break;
            case TrollsModel.Rules.AbilityParametersSwapLaneRule.AbilityParametersSwapLaneMode.Default:
            default:
                // At or below the field's lowest row the unit goes to lane 1, at or above its
                // highest row to one below the level lane's MaxRow, and otherwise up or down at
                // random.
                if (fromLane <= (int)PausableSingleton<Stage>.Instance.TotalField.yMin)
                {
                    toLane = 1;
                }
                else if (fromLane >= (int)PausableSingleton<Stage>.Instance.TotalField.yMax)
                {
                    toLane = PausableSingleton<Stage>.Instance.GeneratedLevel.Lane.MaxRow - 1;
                }
                else
                {
                    toLane = fromLane + (Random.value > 0.5f ? 1 : -1);
                }
                break;
        }

        // When the chosen lane equals the current one, which LaneRange and EnemyLane can produce,
        // no move is cast and the ability goes straight to effects and finish.
        if (toLane != Unit.Grid.y)
        {
            var toPos = Unit.Position;
            
            // A non-negative TargetColumn sends the unit to that exact column. Otherwise it steps
            // one column ahead in its facing, so facing Left at (5,2) toward lane 3 gives (4,3).
            if (param != null && param.TargetColumn >= 0)
            {
                toPos = new Vector2(param.TargetColumn, toLane);
            }
            else
            {
                toPos.x += Unit.Facing == TrollsModel.Facing.Right ? 1 : -1;
                toPos.y = new Vector2(0, toLane).y;
            }

            move = Unit.GetComponent<MoveToPointAbility>();
            // UsePosition makes MoveToPointAbility head for this exact point and not for its
            // Args.Grid.
            move.Cast(new AbilityArgs {UsePosition = true, Position = toPos, Index = 1});
            // Waits for the move's cast to finish, not only its action, before applying effects.
            while (!move.FinishedCast)
            {
                yield return null;
            }
        }

        ApplyAbilityEffects(Unit.Target);
        OnFinishedAction();
    }

    protected override void DoInterrupt()
    {
        // The child move, if it was fetched, is interrupted before the base interrupt runs.
        if (move) move.Interrupt();
        base.DoInterrupt();
    }
}
