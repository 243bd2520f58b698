using UnityEngine;

/// <summary>
/// Steps the walk clip while a movement ability acts. AnimatedSpeed is the ground speed the clip was
/// made for, so a unit twice that fast plays the clip at double speed.
/// </summary>
public class MoveVisual : Visual
{
    public AnimationClip Clip;

    public float AnimatedSpeed = 1f;

    [SerializeField]
    private PausableAnimation pausableAnimation;

    public override void DoAction(Ability ability)
    {
        if (pausableAnimation == null || Clip == null)
        {
            return;
        }

        var speed = AnimatedSpeed > 0 ? ability.Speed / AnimatedSpeed : 1f;
        pausableAnimation.Step(Clip, speed * TimeScale);
    }
}
