/*
 * Switches a troll's cry between two sets of clip, effect and sound based on health: above half
 * health Cry1 plays, and at or below half Cry2 plays, and each switch stops the other set. Start
 * finds the Troll on the parent and the PausableAnimation on this object. If either is missing,
 * Update keeps stopping both cries on every frame.
 */
using UnityEngine;

using Brimedor;

public class SwitchCry : MonoBehaviour {

    public AnimationClip Cry1;
    [SerializeField, Audio(AudioItemCategory.Sfx)]
    private string cry1Sound;
    public AnimationClip Cry2;
    [SerializeField, Audio(AudioItemCategory.Sfx)]
    private string cry2Sound;

    public Effect Cry1Effect;
    public Effect Cry2Effect;

    private PausableAnimation pausableAnimation;

    private Troll troll;

    /// <summary>
    /// Last clip started; comparing with it means each set starts once per change instead of every
    /// frame.
    /// </summary>
    private AnimationClip current;

    public void Start() {
        troll = this.transform.parent.GetComponent<Troll>();
        pausableAnimation = this.GetComponent<PausableAnimation>();
    }

    public void Update() {

        if (troll == null || pausableAnimation == null) {
            StopCry(Cry1Effect, cry1Sound);
            StopCry(Cry2Effect, cry2Sound);
            return;
        }

        if (troll.HealthPercent > 0.5f) {
            if (current != Cry1) {
                current = Cry1;
                pausableAnimation.Play(Cry1);

                Cry1Effect.Play();
                Singleton<Sound>.Instance.Play(cry1Sound);

                Cry2Effect.Stop();
                Singleton<Sound>.Instance.Stop(cry2Sound);
            }
        }
        else {
            if (current != Cry2) {
                current = Cry2;
                pausableAnimation.Play(Cry2);

                Cry2Effect.Play();
                Singleton<Sound>.Instance.Play(cry2Sound);

                Cry1Effect.Stop();
                Singleton<Sound>.Instance.Stop(cry1Sound);
            }
        }
    }

    /// <summary>
    /// The effect is always stopped, but the sound is stopped only when a Sound instance exists.
    /// </summary>
    void StopCry(Effect cry, string sound) {
        cry.Stop();
        if (Singleton<Sound>.HasInstance()) {
            Singleton<Sound>.Instance.Stop(sound);
        }
    }

    void OnDestroy() {
        StopCry(Cry1Effect, cry1Sound);
        StopCry(Cry2Effect, cry2Sound);
    }
}
