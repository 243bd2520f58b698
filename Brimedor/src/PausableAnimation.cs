/*
 * Drives a legacy Animation component by hand instead of letting it play clips. Every state is
 * kept at speed zero, and this behaviour advances each state's time and sets its weight on each
 * pausable update. Play picks the current action, which fades in while the other non-idle actions
 * fade out; Step gives an action one frame of fade-in. Any weight the non-idle actions leave over
 * goes to Idle and ReadyIdle, split by readyFade, which moves toward ReadyIdle while there is no
 * cooldown, stun or preview. Awake must build the action list before any update or FindAction
 * call.
 */
using System.Linq;

using System.Collections.Generic;

using UnityEngine;

using System;

public class PausableAnimation : PausableBehaviour {


    // Variables ///////////////////////////////////////////
    [SerializeField]
    private Animation animationComponent;

    public AnimationClip CelebrateClip;

    public AnimationClip Idle;

    public AnimationClip ReadyIdle;

    public AnimationClip SpawnClip;

    public bool FreezeIdle;

    public int FreezeIdleFrame;

    public bool DisableIdleRandom;

    public float FadeLength;

    [TwoColumnList("Name", "Clip"), SerializeField]
    private List<NamedClip> namedClips;

    /// <summary>
    /// Filled by UpdateAnimations with the preview clips that resolve; names that do not resolve
    /// are left out, so indexes refer to this list and not to the rule's list.
    /// </summary>
    private readonly List<AnimationClip> previewAnimations = new List<AnimationClip>();

    /// <summary>
    /// One Action for each state of the Animation component, built once in Awake; every other
    /// lookup goes through this list.
    /// </summary>
    private List<Action> actions;

    /// <summary>
    /// The action chosen by Play. It stays chosen and keeps fading in until Stop, another Play, or
    /// its release in AdvanceAnimations.
    /// </summary>
    private Action current;

    /// <summary>
    /// Set by Step and cleared in the next UpdateWeights, so a step gets only one frame of weight
    /// increase.
    /// </summary>
    private Action step;

    /// <summary>
    /// Share of the leftover idle weight given to ReadyIdle, from 0 to 1.
    /// </summary>
    private float readyFade;

    ////////////////////////////////////////////////////////


    // Properties///////////////////////////////////////////
    
    public Animation Animation {
        get {
            return animationComponent;
        }
        set {
            animationComponent = value;
        }
    }

    /// <summary>
    /// Returns the clip of the first named entry with this name, or null if there is no such entry.
    /// </summary>
    public AnimationClip GetClip(string clipName) {
        var c = NamedClips.FindFirstOrDefault(entry => entry.Name == clipName);
        return c != null ? c.Clip : null;
    }

    public bool Preview {
        get;
        set;
    }

    public bool ActiveAbilityOnCooldown {
        get;
        set;
    }

    public bool Stunned {
        get;
        set;
    }

    /// <summary>
    /// ReadyIdle is favoured only when there is no cooldown, no stun and no preview.
    /// </summary>
    private bool Ready {
        get {
            return !ActiveAbilityOnCooldown && !Stunned && !Preview;
        }
    }

    /// <summary>
    /// Falls back to 0.1 seconds when FadeLength is zero or negative, so the weight step deltaTime
    /// / fadeLength never divides by zero.
    /// </summary>
    private float fadeLength {
        get {
            return FadeLength > 0 ? FadeLength : .1f;
        }
    }

    /// <summary>
    /// Normalized time is wrapped into 0..1 so a looping state reports its place in the current
    /// loop; for example, 2.25 gives 0.25. A value of -1 means there is no current action.
    /// </summary>
    public float CurrentNormalizedTime {
        get {
            return current != null ? Mathf.Repeat(current.State.normalizedTime, 1f) : -1f;
        }
    }

    public float StepNormalizedTime {
        get {
            return step != null ? Mathf.Repeat(step.State.normalizedTime, 1f) : -1f;
        }
    }

    public List<NamedClip> NamedClips {
        get {
            return namedClips;
        }
    }
    ////////////////////////////////////////////////////////


    // Behaviours///////////////////////////////////////////
    public void Awake() {
        InitializeActions();
        current = null;
    }

    private void InitializeActions() {
        actions = new List<Action>();

        // Iterating the Animation component yields each of its AnimationStates.
        foreach (AnimationState state in Animation) {
            var action = new Action();
            action.State = state;
            action.StateLength = state.length;
            action.StateWeight = state.weight;
            // Unity must not advance the state on its own; AdvanceAnimations moves its time by
            // action.Speed instead.
            action.State.speed = 0;

            // change wrap mode
            if (action.State.wrapMode != WrapMode.Loop) {
                action.State.wrapMode = WrapMode.ClampForever;
            }

            actions.Add(action);

            // random time for idle and readyidle, and its child idles
            if (action.State.clip == Idle || action.State.clip == ReadyIdle || NamedClips.Any(entry => entry.Clip == action.State.clip)) {
                if (FreezeIdle) {
                    // FreezeIdleFrame is counted at 30 frames per second: 45 puts the state at 1.5
                    // seconds, and Speed 0 holds it there.
                    action.State.time = FreezeIdleFrame / 30f;
                    action.Speed = 0;
                }
                else {
                    if (DisableIdleRandom) {
                        action.State.normalizedTime = 0;
                    }
                    else {
                        // A random start phase means that units sharing an idle clip do not move
                        // in step.
                        action.State.normalizedTime = UnityEngine.Random.value;
                    }
                    action.Speed = 1;
                }
            }

            // Idle starts at full weight, so something is shown before the first weight update.
            if (action.State.clip == Idle) {
                action.StateWeight = 1;
                action.State.enabled = true;
            }
        }
    }

    protected override void PausableUpdate() {

        UpdateWeights();

        AdvanceAnimations();
    }

    /// <summary>
    /// Recomputes every weight each frame. Non-idle actions move by deltaTime / fadeLength, toward
    /// 1 if current or stepped and toward 0 otherwise, and their sum decides what is left for the
    /// idles.
    /// </summary>
    private void UpdateWeights() {
        float totalWeight = 0;

        for (int i = 0; i < actions.Count; i++) {
            Action action = actions[i];

            // manage current weight
            if (action.State.clip != Idle && action.State.clip != ReadyIdle) {
                float sign;

                if (action == current || action == step) {
                    sign = 1;
                }
                else {
                    sign = -1;
                }

                if (action == step) {
                    step = null;
                }
                // Example: with fadeLength 0.1 and deltaTime 0.02, a weight moves 0.2 per frame,
                // so a full fade takes five frames.
                action.StateWeight = Mathf.Clamp01(action.StateWeight + sign * deltaTime / fadeLength);
                totalWeight += action.StateWeight;
            }
        }

        // Idle gets what the other actions leave: one action at weight 0.7 leaves 0.3.
        float idleFade = Mathf.Clamp01(1 - totalWeight);
        Action idleAction = FindAction(Idle);

        // manage ready idle fade
        if (ReadyIdle && idleAction != null) {
            // While Ready and Idle has no weight at all, readyFade jumps straight to 1 instead of
            // fading.
            if (Mathf.Approximately(idleAction.StateWeight, 0) && Ready) {
                readyFade = 1;
            }
            else {
                // Otherwise readyFade moves one fade step per frame, up while Ready and down while
                // not.
                readyFade = Mathf.Clamp01(readyFade + (Ready ? 1f : -1f) * deltaTime / fadeLength);
            }
        }

        // manage idle weight
        float idleWeight = idleFade * (1f - readyFade);
        // The leftover is split between the idles: idleFade 0.3 with readyFade 0.5 gives 0.15 each
        // to Idle and ReadyIdle.
        float readyFadeWeight = idleFade * readyFade;

        if (Idle) {
            var idleAction2 = idleAction;
            if (idleAction2 != null) {
                idleAction2.StateWeight = idleWeight;
            }
        }

        if (ReadyIdle) {
            Action readyIdleAction = FindAction(ReadyIdle);
            if (readyIdleAction != null) {
                readyIdleAction.StateWeight = readyFadeWeight;
            }
        }

    }

    /// <summary>
    /// Advances each state that has weight by Speed times deltaTime, and disables states at zero
    /// weight so only blended states are sampled.
    /// </summary>
    private void AdvanceAnimations() {
        for (int i = 0; i < actions.Count; i++) {
            Action action = actions[i];
            if (action.StateWeight > 0) {
                action.State.enabled = true;

                float animationDelta = action.Speed * deltaTime;
                action.State.time = action.State.time + animationDelta;

                // end the animation when abilities are no longer in control of the animations (they set weight to 0)
                if (action.State.wrapMode != WrapMode.Loop && !action.Forever) {
                    if (action.State.time > action.StateLength) {
                        if (current != null && current == action) {
                            if (current.Ability == null || current.Ability.Continuous || current.Ability.FinishedCast) {
                                current = null;
                            }
                        }
                    }
                }
            }
            else {
                action.State.enabled = false;
            }
        }
    }

    /// <summary>
    /// Returns the first action whose state plays the given clip, or null. Before Awake has built
    /// the list, it logs an error and returns null.
    /// </summary>
    public Action FindAction(AnimationClip clip) {
        if (actions == null) {
            Log.ErrorNullRef("Anim", "actions", this);
            return null;
        }
        for (int i = 0; i < actions.Count; i++) {
            Action action = actions[i];
            if (action.State.clip == clip) {
                return action;
            }
        }
        return null;
    }

    public Action Play(string clip, float speed = 1.0f, bool forever = false, float normalizedTime = 0.0f) {
        var animationClip = GetClip(clip);
        return Play(animationClip, speed, forever, normalizedTime);
    }

    /// <summary>
    /// Makes the found action current and restarts it at normalizedTime. An unknown or null clip
    /// leaves current null, so every non-idle action fades back toward idle.
    /// </summary>
    public Action Play(AnimationClip clip, float speed = 1.0f, bool forever = false, float normalizedTime = 0.0f) {
        current = FindAction(clip);

        if (current != null) {
            current.State.normalizedTime = normalizedTime;
            current.Speed = speed;
            current.Forever = forever;
        }
        return current;
    }

    public void Stop() {
        current = null;
    }

    public bool IsPlaying(AnimationClip clip) {
        return current != null && current.State.clip == clip;
    }

    public bool IsPlaying() {
        return current != null;
    }

    /// <summary>
    /// Records the clip's action as step unless it is already current. In that case step is not
    /// changed, and its earlier value is returned.
    /// </summary>
    public Action Step(AnimationClip clip, float speed)  {
        Action action = FindAction(clip);

        if (action != current) {
            step = action;
        }

        return step;
    }

    public Action Step(AnimationClip clip) {
        return Step(clip, 1f);
    }

    /// <summary>
    /// Resolves the rule's clip names through GetClip. Empty Idle or ReadyIdle names keep the
    /// existing clips, while an empty Spawn name clears SpawnClip; a name that does not resolve
    /// sets its clip to null.
    /// </summary>
    public void UpdateAnimations(TrollsModel.Rules.UnitAnimationRule animations) {
        string idle = animations.Idle;
        if (!String.IsNullOrEmpty(idle)) {
            Idle = GetClip(idle);
        }

        string ready = animations.ReadyIdle;
        if (!String.IsNullOrEmpty(ready)) {
            ReadyIdle = GetClip(ready);
        }

        string spawn = animations.Spawn;
        if (!String.IsNullOrEmpty(spawn)) {
            SpawnClip = GetClip(spawn);
        }
        else {
            SpawnClip = null;
        }

        previewAnimations.Clear();
        if (animations.PreviewAnimations != null) {
            for (int i = 0; i < animations.PreviewAnimations.Count; i++) {
                string previewAnimationName = animations.PreviewAnimations[i];
                var animationClip = GetClip(previewAnimationName);
                if (animationClip != null) {
                    previewAnimations.Add(animationClip);
                }
                else {
                    Log.WarnNullRef("Unit", "PreviewAnimation[" + i + "]", this);
                }
            }
        }
    }

    /// <summary>
    /// Returns current unchanged while a preview clip is already playing. Otherwise it wraps index
    /// into the list: with three clips, 5 plays clip 2 and -1 also plays clip 2.
    /// </summary>
    public Action PlayPreviewAnimation(int index = 0, float speed = 1.0f, bool forever = false, float normalizedTime = 0.0f) {
        bool isPreviewAnimation = false;
        if (current != null && previewAnimations != null && previewAnimations.Contains(current.State.clip)) {
            isPreviewAnimation = true;
        }

        if (previewAnimations.Count > 0 && !isPreviewAnimation) {
            index = Mathf.FloorToInt(Mathf.Repeat(index, previewAnimations.Count));
            var animationClip = previewAnimations[index];
            if (animationClip != null) {
                return Play(animationClip, speed, forever, normalizedTime);
            }
        }
        return current;
    }

    ////////////////////////////////////////////////////////

    [Serializable]
    public class NamedClip {
        public string Name;
        public AnimationClip Clip;
    }

    /// <summary>
    /// An Action is a group of information needed to track a single animation.
    /// </summary>
    public class Action {

        /// <summary>
        /// The Unity state this action drives; setting StateWeight also writes the weight to it.
        /// </summary>
        public AnimationState State;

        /// <summary>
        /// Length captured in Awake; AdvanceAnimations compares the state's time with it to end
        /// non-looping plays.
        /// </summary>
        public float StateLength;

        private float speed;
        /// <summary>
        /// A NaN or infinite speed is logged and replaced with 0, which holds the state still
        /// instead of pushing its time to NaN.
        /// </summary>
        public float Speed {
            get {
                return speed;
            }
            set {
                speed = value;
                if (float.IsNaN(speed)) {
                    Log.Error("Anim", "Animation speed is NaN, setting to 0.", this.Ability);
                    speed = 0;
                }
                if (float.IsInfinity(speed)) {
                    Log.Error("Anim", "Animation speed is Infinity, setting to 0.", this.Ability);
                    speed = 0;
                }
            }
        }

        public Ability Ability;
        /// <summary>
        /// When set, a non-looping current action is not released after it passes its length.
        /// </summary>
        public bool Forever;

        private float stateWeight;
        public float StateWeight {
            get {
                return stateWeight;
            }
            set {
                stateWeight = value;
                if (State != null) {
                    State.weight = value;
                }
            }
        }
        private float stateLength;
    }
}
