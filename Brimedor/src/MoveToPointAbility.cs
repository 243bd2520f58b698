/*
 * Walks the unit in a straight line to a point at constant speed. DoAction starts a pausable
 * coroutine that turns the unit toward the target and interpolates its position each frame while
 * driving the visual. It then snaps to the exact point, restores the default facing and reports
 * the action finished.
 */
using System.Collections;
using Common.Logging;
using UnityEngine;

public class MoveToPointAbility : ActiveMoveAbility
{
    // ------------------------------------------------------------------------------------------------------
    public MoveToPointAbility()
    {
    }

    // ------------------------------------------------------------------------------------------------------
    protected override void DoAction()
    {
        base.DoAction();
        StartPausableCoroutine(Action());
    }

    // ------------------------------------------------------------------------------------------------------
    private IEnumerator Action()
    {
        Vector2 toPoint = Args.UsePosition ? Args.Position : Args.Grid;

        if (Visual == null)
        {
        }

        var fromPoint = Unit.Position;
        // Travel time is distance over the current speed, so 3 units at speed 2 takes 1.5 seconds.
        var moveTime = (toPoint - fromPoint).magnitude / Speed;

        // Facing changes only when the horizontal distance exceeds ChangeFacingThreshold, so
        // near-vertical moves keep the current facing.
        if (Mathf.Abs(fromPoint.x - toPoint.x) > ChangeFacingThreshold)
        {
            Unit.Facing = fromPoint.x < toPoint.x ? TrollsModel.Facing.Right : TrollsModel.Facing.Left;
        }

        var time = 0f;
        var initSpeed = Speed;

        // A zero-length move gives moveTime 0, skips the loop and goes straight to the final snap.
        while (time < moveTime)
        {
            var t = time / moveTime;
            Unit.Position = Vector2.Lerp(fromPoint, toPoint, t);
            if (Visual != null)
            {
                Visual.DoAction(this);
            }

            // Scaling by current over initial speed lets a later speed change shorten or lengthen
            // the rest of the walk without recomputing moveTime.
            time += deltaTime * Speed / initSpeed;
            yield return null;
        }

        // because the subclasses may rely on this being the case
        Unit.Position = toPoint;

        Unit.Position = toPoint;
        Unit.Facing = Unit.DefaultFacing;
        OnFinishedAction();
    }
}
