/*
 * Throws the unit from its position to Args.Position over Args.Duration seconds, along an arc of
 * height Args.Height. The KnockedBack flag marks a knockback in progress, so a second knockback
 * while it is set finishes at once without moving. Ground movement goes to the unit, while the arc
 * height is added to the visual's local position and removed at the end.
 */
using System.Collections;
using Common.Logging;
using UnityEngine;

public class MoveKnockbackAbility : Ability
{
    public MoveKnockbackAbility()
    {
    }

    public override bool IsValid(AbilityArgs args)
    {
        return true;
    }

    protected override void DoAction()
    {
        if (Unit.KnockedBack)
        {
            OnFinishedAction();
        }
        else
        {
            StartPausableCoroutine(Action());
        }
    }

    private IEnumerator Action()
    {
        Unit.KnockedBack = true;

        var fromPoint = Unit.Position;
        var toPoint = Args.Position;
        // Duration, height and destination all come from the caller's args, not from the ability's
        // rule.
        var moveTime = Args.Duration;
        var maxHeight = Args.Height;

        if (Visual != null)
        {
            var initialPosition = Visual.Transform.localPosition;

            var timepassed = 0f;
            while (timepassed < moveTime)
            {
                var t = timepassed / moveTime;
                //y = 4h(x – x2)
                var height = 4 * maxHeight * (t - t * t);

                Unit.Position = Vector2.Lerp(fromPoint, toPoint, t);
                Visual.Transform.localPosition = initialPosition + ((Vector3.up) * height);
                Visual.DoAction(this);

                // Advances by Unity's Time.deltaTime, not by the ability's deltaTime field that
                // the other moves use.
                timepassed += Time.deltaTime;
                yield return null;
            }

            // because the subclasses may rely on this being the case
            Visual.Transform.localPosition = initialPosition;

            Unit.Position = toPoint;
            Unit.Facing = Unit.DefaultFacing;

        }
        else
        {
            // Without a visual the unit is not moved, but the action still finishes and the flag
            // is still cleared.
            Log.Error("Ability", Unit.Name + " has null Visual during Knockback.", this);
        }
        OnFinishedAction();

        // The flag is cleared only after OnFinishedAction has run.
        Unit.KnockedBack = false;
    }
}
