using UnityEngine;

/// <summary>
/// Plays one clip when an ability acts and ties it to the ability, so the unit holds the clip's
/// last frame until the cast has finished.
/// </summary>
public class ActionVisual : Visual
{
    public AnimationClip Clip;

    [SerializeField]
    private PausableAnimation pausableAnimation;

    public PausableAnimation PausableAnimation
    {
        get { return pausableAnimation; }
    }

    public override void DoAction(Ability ability)
    {
        if (pausableAnimation == null || Clip == null)
        {
            return;
        }

        var action = pausableAnimation.Play(Clip, TimeScale);
        if (action != null)
        {
            action.Ability = ability;
        }
    }
}
