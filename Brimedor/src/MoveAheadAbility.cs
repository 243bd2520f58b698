/*
 * Walks the unit forward along its facing. When the cell under its left edge holds a tile that
 * blocks vikings, the unit pauses for one second and then drifts into a neighbouring lane while
 * still moving forward. Each DoAction call is one frame of a three-state machine (Advancing,
 * Waiting, Swapping), with the state, countdown and target lane kept in fields between calls.
 * IsValid always returns true, and DoAction never calls OnFinishedAction.
 */
using System.Linq;
using Common.Logging;
using UnityEngine;

public class MoveAheadAbility : Ability
{
    private enum SwapLaneState
    {
        Advancing,
        Waiting,
        Swapping
    }

    /// <summary>
    /// Persists across frames and starts as Advancing, the enum's first value.
    /// </summary>
    private SwapLaneState state;

    private SwapLaneState State
    {
        get
        {
            return state;
        }
        set
        {
            if (state != value)
            {
            }
            state = value;
        }
    }

    /// <summary>
    /// Seconds left in the Waiting pause, set to 1 when a blocker is met.
    /// </summary>
    private float swapDelay;
    private Vector2 targetLaneSwapPosition;
    /// <summary>
    /// The blocker check runs only when this cell changes, so each cell is tested once on entry
    /// rather than every frame.
    /// </summary>
    private Vector2 lastGrid;

    // ------------------------------------------------------------------------------------------------------
    public MoveAheadAbility()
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
        if (State == SwapLaneState.Advancing)
        {
            // The cell is taken from the left edge of the unit's bounds, not from its centre.
            var leftGrid = Vector2Helper.ToGrid(new Vector2(Unit.Bounds.xMin, Unit.Bounds.y));
            if (!lastGrid.Equals(leftGrid))
            {
                lastGrid = leftGrid;
                // Looks for any viking-matched registry entry on that same cell whose tile rule
                // blocks vikings.
                var onNewGrid = PausableSingleton<Stage>.Instance.Registry
                    .FindVikings(Matchers.AllUnitsInGridMatcher)
                    .Any(entry => entry.Grid.Equals(leftGrid) && entry.UnitRule.Tile != null && entry.UnitRule.Tile.BlockVikings);

                if (onNewGrid)
                {
                    State = SwapLaneState.Waiting;
                    swapDelay = 1f;
                    targetLaneSwapPosition = Unit.Position;
                    // The x of the swap target is one column ahead in the facing direction at the
                    // moment the blocker is found.
                    targetLaneSwapPosition.x += Unit.Facing == TrollsModel.Facing.Right ? 1 : -1;

                    // Edge lanes can only move inward: row 0 goes to row 1 and the last row
                    // (TotalSize.y - 1) to the row below it. Middle rows pick up or down with
                    // equal chance, so with TotalSize.y 5, row 4 goes to 3 and row 2 to 1 or 3.
                    if (leftGrid.y == 0)
                    {
                        targetLaneSwapPosition.y = new Vector2(0, 1).y;
                    }
                    else if (leftGrid.y == PausableSingleton<Stage>.Instance.TotalSize.y - 1)
                    {
                        targetLaneSwapPosition.y = new Vector2(0, PausableSingleton<Stage>.Instance.TotalSize.y - 2).y;
                    }
                    else
                    {
                        int inc = Random.value > 0.5f ? 1 : -1;
                        targetLaneSwapPosition.y = new Vector2(0, leftGrid.y + inc).y;
                    }

                    Unit.Settings.PausableAnimation.Stop();
                }
            }
        }

        if (State == SwapLaneState.Waiting)
        {
            // Counts down the pause. When it reaches zero, swapping begins within the same call.
            swapDelay -= deltaTime;
            if (swapDelay <= 0)
            {
                swapDelay = 0;
                State = SwapLaneState.Swapping;
                Unit.Settings.PausableAnimation.ActiveAbilityOnCooldown = false;
            }
        }

        // Forward motion continues in both Advancing and Swapping, so the lane change is a
        // diagonal drift and not a sideways step.
        if (State != SwapLaneState.Waiting)
        {
            Unit.Position += (Unit.Facing == TrollsModel.Facing.Left ? -Vector2.right : Vector2.right) * Speed * deltaTime;
        }

        if (State == SwapLaneState.Swapping)
        {
            var gap = targetLaneSwapPosition.y - Unit.Position.y;
            var offset = Speed * deltaTime;

            // Snaps once the remaining vertical gap is smaller than one frame's step, so the unit
            // cannot overshoot. A gap of 0.05 with a step of 0.1 snaps, while a gap of 0.3 moves
            // 0.1 toward the lane.
            if (Mathf.Abs(gap) < offset)
            {
                Unit.Position = new Vector2(Unit.Position.x, targetLaneSwapPosition.y);
                State = SwapLaneState.Advancing;
                targetLaneSwapPosition = Vector2.zero;
            }
            else
            {
                Unit.Position = new Vector2(Unit.Position.x, Unit.Position.y + (offset * Mathf.Sign(gap)));
            }
        }

        // The visual is driven only while the unit is moving, not during the wait.
        if (State == SwapLaneState.Swapping || State == SwapLaneState.Advancing)
        {
            if (Visual) Visual.DoAction(this);
        }
    }
}
