/*
 * Shows a tutorial guide character in one of four screen corners, driven by the static
 * GuideContext, which holds the rule, the tutorial location and a close callback. Open does not
 * show anything itself; it arms three timers from the rule's delays. Update then reveals the
 * dialog, the tapping hand and the close button as each time passes, and sets each timer to -1 so
 * it fires only once. Each HorizontalGuidePosition wraps one side's character, its two text
 * bubbles and its animations, and Initialize picks which side and which bubble are shown. Close
 * releases the pause when the rule stopped time and runs the close callback.
 */
namespace Brimedor
{
    using System;
    using System.Collections;
    using TrollsModel;
    using TrollsModel.TutorialRules;
    using Preview;
    using StateMachine;
    using UnityEngine;
    using UnityEngine.Events;

    /// <summary>
    /// One side of the guide: a character panel with a top and a bottom text bubble, of which
    /// SetActive shows at most one. Talk and Blinking play only while IsActive is set, so a hidden
    /// side stays still.
    /// </summary>
    [Serializable]
    public class HorizontalGuidePosition
    {
        [SerializeField]
        private TextContent bottom;

        [SerializeField]
        private TextContent top;

        [SerializeField]
        private ContentPanel unit;

        [SerializeField]
        private Animator animator;

        [SerializeField]
        private Animation animation;

        [SerializeField]
        private UnitSettings settings;

        public bool IsActive { get; set; }

        /// <summary>
        /// The hand anchor comes from whichever bubble is shown; when neither is active, the bottom
        /// bubble's point is returned.
        /// </summary>
        public Transform TapPoint
        {
            get { return this.top.IsActive ? this.top.TapPoint : this.bottom.TapPoint; }
        }

        public void Reset(Transform transform)
        {
        }

        public void Talk()
        {
            if (IsActive)
            {
                if (this.animator != null)
                {
                    this.animator.SetTrigger("Talk");
                }

                if (this.animation != null)
                {
                    // Layer 2 and additive blending let the talking clip play on top of the base
                    // animation instead of replacing it; Blinking uses layer 3, so both can run
                    // together.
                    var state = this.animation["Talking"];
                    state.layer = 2;
                    state.blendMode = AnimationBlendMode.Additive;
                    this.animation.Play("Talking");
                }
            }
        }

        public void Blinking()
        {
            if (IsActive)
            {
                if (this.animator != null)
                {
                    this.animator.SetTrigger("Blinking");
                }

                if (this.animation != null)
                {
                    var state = this.animation["Blinking"];
                    state.layer = 3;
                    state.blendMode = AnimationBlendMode.Additive;
                    this.animation.Play("Blinking");
                }
            }
        }

        /// <summary>
        /// isTop only matters when active is true; with active false the panel and both bubbles are
        /// hidden.
        /// </summary>
        public void SetActive(bool active, bool isTop)
        {
            this.IsActive = active;
            this.unit.SetActive(active);
            this.top.SetActive(active && isTop);
            this.bottom.SetActive(active && !isTop);
        }

        public void UpdateSortOrder(int sortingLayerID, int sort)
        {
            this.settings.UpdateSortOrder(sortingLayerID, sort);
        }

        /// <summary>
        /// Both bubbles get the key, so switching between top and bottom needs no second text
        /// update.
        /// </summary>
        public void UpdateText(string textKey)
        {
            this.bottom.Key = textKey;
            this.top.Key = textKey;
        }

        public void Idle()
        {
        }
    }

    public class Guide : StateDialogSingleton<Guide>
    {
        [SerializeField]
        private HorizontalGuidePosition left;

        [SerializeField]
        private HorizontalGuidePosition right;

        [SortingLayerAttribute]
        [SerializeField]
        private int sortingLayerId;

        [SerializeField]
        private int sortOrder;

        [SerializeField]
        private ButtonContent guideCloseButton;

        [SerializeField]
        private FSMState offState;

        [SerializeField]
        private GameObject handTap;

        public LocationType tutorialLocation;

        /// <summary>
        /// timeStarted, timeForHandTap and timeForCloseButton are absolute Time.time deadlines set
        /// in Open; Update acts when one is positive and has passed, then sets it to -1.
        /// </summary>
        private float timeStarted;

        private float timeForHandTap;

        private float timeForCloseButton;

        /// <summary>
        /// Set by Open and cleared by Close; Update does nothing while it is false.
        /// </summary>
        private bool isStarted;

        /// <summary>
        /// Shared by every guide call and read by Open, Update, Initialize, UpdateGuide and Close.
        /// It must be set before the guide state opens; otherwise Open closes again at once.
        /// </summary>
        public static GuideContext Context { get; set; }

        /// <summary>
        /// Waits until WaitForRulesAndProgress.Wait turns false before pushing the sort settings to
        /// both sides and wiring the close button, and only then runs the base start.
        /// </summary>
        public override IEnumerator Start()
        {
            while (WaitForRulesAndProgress.Wait)
            {
                yield return null;
            }

            this.left.UpdateSortOrder(this.sortingLayerId, this.sortOrder);
            this.right.UpdateSortOrder(this.sortingLayerId, this.sortOrder);
            this.guideCloseButton.SetListener(this.CloseGuide);

            yield return StartCoroutine(base.Start());
        }

        public static void Off()
        {
            FSMService.Go("GuideFSM", "Off");
        }

        /// <summary>
        /// Always leaves the guide state first. Analytics, finishing the tutorial for
        /// Context.Location and the close sound follow only when the rule closes on click.
        /// </summary>
        private void CloseGuide()
        {
            FSMService.Go(this.offState, null);
            if (Context.Rule.CloseOnClick)
            {
                AnalyticsService.LogEvent("CloseGuide");
                Tutorials.FinishTutorialGuide(Context.Location);
                Singleton<Sound>.Instance.PlayCloseGuide();
            }
        }

        protected override void Toggle(bool toggle)
        {
            base.Toggle(toggle);
        }

        /// <summary>
        /// With no context or rule, it closes and sends the current scene FSM to Off instead of
        /// showing anything. Otherwise it only arms the timers. Example: at Time.time 10 with Delay
        /// 0.5, HandTapDelay 2 and CloseButtonDelay 3, the content opens at 10.5, the hand at 12
        /// and the close button at 13.
        /// </summary>
        protected override void Open()
        {
            if (Context == null || Context.Rule == null)
            {
                Close();
                FSMService.Go(Scene.State.FSM, "Off");
                return;
            }

            this.timeStarted = Time.time + Context.Rule.Delay;
            this.timeForHandTap = Time.time + Context.Rule.HandTapDelay;
            this.timeForCloseButton = Time.time + Context.Rule.CloseButtonDelay;
            this.guideCloseButton.SetActive(false);
            this.handTap.SetActive(false);
            this.isStarted = true;
            this.tutorialLocation = Context.Location;
        }

        public void Update()
        {
            if (!this.isStarted)
            {
                return;
            }

            if (Context == null)
            {
                return;
            }

            var time = Time.time;
            // Opens the content only when it is not already active, and passes PlayAnimations so
            // the talk animation and sound start once it is open.
            if (this.timeStarted > 0f && time >= this.timeStarted && !this.Content.activeSelf)
            {
                this.Open(this.PlayAnimations);
                this.Initialize(Context);
                this.timeStarted = -1f;
            }

            // Without close-on-click, the hand and close-button timers are never checked, so
            // neither appears.
            if (!Context.Rule.CloseOnClick)
            {
                return;
            }

            if (this.timeForHandTap > 0f && time >= this.timeForHandTap && !this.handTap.activeSelf)
            {
                this.ActivateHandTap();
                this.timeForHandTap = -1f;
            }

            if (this.timeForCloseButton > 0f && time >= this.timeForCloseButton && !this.guideCloseButton.IsActive)
            {
                this.guideCloseButton.SetActive(true);
                this.timeForCloseButton = -1f;
            }
        }

        private void Initialize(GuideContext context)
        {
            // Left is active for BottomLeft or TopLeft and uses the top bubble only for
            // TopLeft. Right works the same way.
            this.left.SetActive(context.Rule.Position == GuidePosition.BottomLeft || context.Rule.Position == GuidePosition.TopLeft, context.Rule.Position == GuidePosition.TopLeft);
            this.right.SetActive(context.Rule.Position == GuidePosition.BottomRight || context.Rule.Position == GuidePosition.TopRight, context.Rule.Position == GuidePosition.TopRight);
            this.left.UpdateText(context.Rule.Textkey);
            this.right.UpdateText(context.Rule.Textkey);
            this.left.Idle();
            this.right.Idle();
        }

        /// <summary>
        /// Writes the new text and flags into the shared rule itself, so later Close and CloseGuide
        /// calls use them. It then re-picks the visible side, makes both sides talk and plays the
        /// NewText trigger. Context must be set.
        /// </summary>
        public void UpdateGuide(string textKey, bool closeOnClick = true, bool stopTime = true)
        {
            Context.Rule.Textkey = textKey;
            Context.Rule.CloseOnClick = closeOnClick;
            Context.Rule.StopTime = stopTime;
            this.Initialize(Context);
            left.Talk();
            right.Talk();
            this.dialogPanel.PlayAnimationTrigger("NewText");
        }

        /// <summary>
        /// Parents the hand to the active side's tap point without keeping its world position, then
        /// zeroes the local position so it sits exactly on that point. Left is checked first; with
        /// neither side active, the hand shows wherever it already is.
        /// </summary>
        private void ActivateHandTap()
        {
            this.handTap.SetActive(true);
            if (this.left.IsActive)
            {
                this.handTap.transform.SetParent(this.left.TapPoint, false);
                this.handTap.transform.localPosition = Vector3.zero;
            }
            else if (this.right.IsActive)
            {
                this.handTap.transform.SetParent(this.right.TapPoint, false);
                this.handTap.transform.localPosition = Vector3.zero;
            }
        }

        private void PlayAnimations()
        {
            Singleton<Sound>.Instance.PlayGuide();
            this.left.Talk();
            this.right.Talk();
        }

        protected override void Close()
        {
            // Cleared before the base close so Update stops driving the timers.
            this.isStarted = false;
            base.Close();
            if (Context != null && Context.Rule != null)
            {
                if (Context.Rule.StopTime)
                {
                    PausableSingleton<Pause>.Instance.StopPause();
                }

                if (Context.CloseAction != null)
                {
                    Context.CloseAction.Invoke();
                }
            }
        }

        protected override void TurnOff()
        {
            base.TurnOff();
        }

        /// <summary>
        /// Bundles the tutorial location, the guide rule and an optional callback that Close runs.
        /// </summary>
        public class GuideContext
        {
            public GuideContext(LocationType locationType, GuideRule rule, Action action)
            {
                this.Location = locationType;
                this.Rule = rule;

                this.CloseAction = action;
            }

            public GuideRule Rule { get; set; }

            [SerializeField]
            private Action closeAction;

            [SerializeField]
            private LocationType location;

            public Action CloseAction
            {
                get { return this.closeAction; }
                set { this.closeAction = value; }
            }

            public LocationType Location
            {
                get { return this.location; }
                set { this.location = value; }
            }
        }
    }
}
