/*
 * Switches a unit from its ranged look to its melee look. Awake shows only the ranged renderers.
 * The SwitchState coroutine then shows the melee and switch renderers, plays the switch clip and
 * sound, hides HideRenderers after HideDelay, and hides the switch renderers once the clip ends.
 * Finally it makes MeleeIdle the PausableAnimation idle and MeleeWalk the MoveVisual walk clip, so
 * later idling and movement use the melee clips.
 */
using System.Collections;

using System.Collections.Generic;

using UnityEngine;

using Brimedor;

public class ToMeleeVisual : Visual {
    public AnimationClip Clip;

    public AnimationClip MeleeIdle;
    public AnimationClip MeleeWalk;
    public AnimationClip MeleeDie;
    public List<Renderer> RangedRenderers;
    public List<Renderer> MeleeRenderers;
    public List<Renderer> SwitchRenderers;
    public List<Renderer> HideRenderers;
    public float MeleeWalkAnimatedSpeed;
    public float HideDelay;

    [SerializeField]
    private PausableAnimation pausableAnimation;

    [Audio(AudioItemCategory.Sfx)]
    public string audioItemName = "sfx_generic/sword_draw";

    public void Awake() {
        ToggleRenders(SwitchRenderers, false, "SwitchRenderers");
        ToggleRenders(MeleeRenderers, false, "MeleeRenderers");
        ToggleRenders(RangedRenderers, true, "RangedRenderers");

        // A missing reference is logged as a warning and then looked up on this object.
        if (pausableAnimation == null) {
            Log.WarnNullRef("Anim", "pausableAnimation", this);
            pausableAnimation = GetComponent<PausableAnimation>();
        }
    }

    /// <summary>
    /// Null entries are logged with their list name and index and then skipped; the list itself
    /// must not be null.
    /// </summary>
    private void ToggleRenders(List<Renderer> rends, bool toggle, string name) {
        for (int i = 0; i < rends.Count; i++) {
            var r = rends[i];
            if (r == null) {
                Log.ErrorNullRef("Anim", name + "[" + i + "]", this);
            }
            else {
                r.enabled = toggle;
            }
        }
    }

    public IEnumerator SwitchState() {
        ToggleRenders(RangedRenderers, false, "RangedRenderers");
        ToggleRenders(MeleeRenderers, true, "MeleeRenderers");
        ToggleRenders(SwitchRenderers, true, "SwitchRenderers");

        if (!string.IsNullOrEmpty(audioItemName)) {
            Singleton<Sound>.Instance.Play(audioItemName);
        }
        // With HideDelay set, the total wait is HideDelay plus the rest of the clip length, never
        // below zero: a 2-second clip with HideDelay 0.5 waits 0.5 seconds and then 1.5 seconds.
        if (HideDelay > 0) {
            pausableAnimation.Play(Clip, TimeScale);
            yield return WaitForSeconds(HideDelay);
            ToggleRenders(HideRenderers, false, "HideRenderers");

            yield return WaitForSeconds(Mathf.Max(Clip.length - HideDelay, 0));
        }
        else {
            pausableAnimation.Play(Clip, TimeScale);
            // Without HideDelay, the wait is divided by TimeScale to match the play speed: a
            // 2-second clip at TimeScale 2 waits 1 second.
            yield return WaitForSeconds(Clip.length / TimeScale);
        }

        ToggleRenders(SwitchRenderers, false, "SwitchRenderers");

        GetComponent<PausableAnimation>().Idle = MeleeIdle;
        var moveVisual = GetComponent<MoveVisual>();
        moveVisual.Clip = MeleeWalk;
        // A zero or negative value keeps MoveVisual's existing animated speed.
        if (MeleeWalkAnimatedSpeed > 0) {
            moveVisual.AnimatedSpeed = MeleeWalkAnimatedSpeed;
        }
    }
}
