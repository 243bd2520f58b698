/*
 * Drop plays the dropped clip once and then sets the dropped idle as the animation's idle clip.
 */
using UnityEngine;
using System.Collections;

public class DroppedUnitVisual : Visual
{
    [SerializeField]
    private PausableAnimation pausableAnimation;

    [SerializeField]
    private AnimationClip droppedClip;

    [SerializeField]
    private AnimationClip droppedIdle;

    public void Awake()
    {
        if (pausableAnimation == null)
        {
            Log.WarnNullRef("Anim", "pausableAnimation", this);
            // An unassigned reference is logged and then looked up on this object.
            pausableAnimation = GetComponent<PausableAnimation>();
        }
    }

    public IEnumerator Drop()
    {
        if (droppedClip == null)
        {
            yield break;
        }
        pausableAnimation.Play(droppedClip, 1f, false, 0f);
        // Idle switches only after the clip's full length; with no dropped clip, Idle is left
        // unchanged.
        yield return WaitForSeconds(droppedClip.length);
        pausableAnimation.Idle = droppedIdle;
    }
}
