/*
 * Plays ActivateClip and then ArmClip on the spring's Animation when OnSpring fires. Further
 * triggers are ignored until both clip lengths have passed, which the running flag tracks.
 */
using System.Collections;

using UnityEngine;


public class SpringAnimation : PausableCoroutineBehaviour {
    public Animation SpringObject;
    public AnimationClip ActivateClip;
    public AnimationClip ArmClip;
    private bool running = false;

    private Animation springAnimation;

    public void Awake() {
        springAnimation = SpringObject.GetComponent<Animation>();
    }

    void OnSpring() {
        if (!this.running) {
            StartCoroutine(OnStartPlaySpring());
        }
    }

    IEnumerator OnStartPlaySpring() {
        this.running = true;
        SetClip(ActivateClip);
        yield return new WaitForSeconds(ActivateClip.length);

        SetClip(ArmClip);
        yield return new WaitForSeconds(ArmClip.length);
        
        this.running = false;
    }

    /// <summary>
    /// Puts the clip on layer 0 before cross-fading, so it blends with the other layer-0 clips.
    /// </summary>
    public void SetClip(AnimationClip clip) {
        springAnimation[clip.name].layer = 0;
        springAnimation.CrossFade(clip.name);
    }
}
