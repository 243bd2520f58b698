/*
 * Moves the unit to a target point along a parabolic arc and applies a damage buff that lasts for
 * the leap. DoAction starts a pausable coroutine. Each frame it interpolates the ground position,
 * adds the arc height, moves the shadow and blends the z depth toward the destination cell's
 * sorted depth. When time runs out, it snaps to the target, restores the default facing and
 * reports the action finished.
 */
using System.Collections;
using System.Collections.Generic;
using Common.Logging;
using UnityEngine;


public class LeapAbility : ActiveMoveAbility
{
    private const float MinLeapDuration = 0.5f;

    // ---------------------------------------------------------------------------------
    public LeapAbility()
    {
    }

    // ---------------------------------------------------------------------------------
    protected override void DoAction()
    {
        base.DoAction();
        StartPausableCoroutine(Action());
    }

    // ---------------------------------------------------------------------------------
    private IEnumerator Action()
    {
        // Durations under 0.5 are raised to 0.5, so Duration 0.2 gives a 0.5-second leap and
        // Duration 1.2 keeps 1.2.
        var duration = Mathf.Max(Duration, MinLeapDuration);
        Unit.Buffs.ApplyBuff(TrollsModel.Rules.BuffEffectType.Damage, duration);

        Vector2 from = Unit.Position;
        // With UsePosition set, the unit lands on the exact point, and otherwise on Args.Grid. The
        // depth target below always uses the cell returned by ToGrid.
        Vector2 to = Args.UsePosition ? Args.Position : Args.Grid;
        Vector2 toGrid = Vector2Helper.ToGrid(to);
        float leapHeight = Unit.Rule.LeapHeight;

        // Change facing according to leap direction
        if (Mathf.Abs(from.x - to.x) > 0.1f)
        {
            Unit.Facing = from.x < to.x ? TrollsModel.Facing.Right : TrollsModel.Facing.Left;
        }

        float fromZ = Unit.Transform.position.z;
        // The end depth comes from the destination's row, the unit's layer and its column, so the
        // unit finishes sorted for that cell.
        float toZ = ZSorter.GetZ(toGrid.y, (int) Unit.UnitRule.Layer, (int) toGrid.x);
        float time = 0;
        float initialSpeed = Speed;
        while (time < duration)
        {
            float t = time / duration; // 0 - 1
            // The arc follows 4h(t - t²), which is zero at t=0 and t=1 and peaks at leapHeight
            // when t=0.5. With h=2 the height is 2 at the midpoint and 1.5 at t=0.25.
            float height = 4 * leapHeight * (t - t * t);

            Vector2 current = Vector2.Lerp(from, to, t);
            Unit.Position = current + new Vector2(0f, height);

            if (Unit.Settings != null)
            {
                Unit.Settings.UpdateShadowPosition(current);
            }

            TransformHelper.SetZ(Unit.Transform, Mathf.Lerp(fromZ, toZ, t));

            // Time is scaled by current speed over starting speed, so a speed change mid-leap
            // shortens or stretches the rest of the arc. At unchanged speed it advances by plain
            // deltaTime.
            time += deltaTime * Speed / initialSpeed;
            yield return null;
        }

        // because the subclasses may rely on this being the case
        Unit.Position = to;

        Unit.Position = to;
        Unit.Facing = Unit.DefaultFacing;
        if (Unit.Settings != null)
        {
            Unit.Settings.UpdateShadowPosition(to);
        }
        OnFinishedAction();
    }
}
