/*
 * Two classes drive the on-screen currency display. CurrencyCountPanel groups four animated label
 * counters for gold, gems, supply and tickets, each paired with an Animator. Callers set target
 * amounts, Update switches each animator off once its counter is hidden, at its target or
 * targeting zero, and Finished reports when all four are off. CurrencyPanel is a singleton that
 * shows or hides the panel through the Animator bools "Visible" and "Forced". Explicit Show/Hide
 * calls are counted, currency changes open a timed display that Update counts down, and UI stack
 * changes can block the panel while the top state is in a configured list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Polyglot;
using TrollsModel.Rules;
using Brimedor.StateMachine;

namespace Brimedor
{
    [Serializable]
    public class CurrencyCountPanel
    {
        [SerializeField] private LabelCounter goldCounter;
        [SerializeField] private Animator goldAnimator;
        [SerializeField] private LabelCounter gemCounter;
        [SerializeField] private Animator gemAnimator;
        [SerializeField] private LabelCounter supplyCounter;
        [SerializeField] private Animator supplyAnimator;
        [SerializeField] private LabelCounter ticketCounter;
        [SerializeField] private Animator ticketAnimator;

        /// <summary>
        /// True while any one counter is active; false only when all four are inactive.
        /// </summary>
        public bool IsActive
        {
            get { return goldCounter.IsActive || gemCounter.IsActive || supplyCounter.IsActive || ticketCounter.IsActive; }
        }

        public void DeactivateCounters()
        {
            DeactivateCounter(goldCounter);
            DeactivateCounter(gemCounter);
            DeactivateCounter(supplyCounter);
            DeactivateCounter(ticketCounter);
        }

        /// <summary>
        /// Hides the counter and zeroes its shown value, target and Jump flag together, so no stale
        /// amount survives into the next UpdateCounter call.
        /// </summary>
        private void DeactivateCounter(LabelCounter counter)
        {
            counter.SetActive(false);
            counter.TargetValue = 0;
            counter.CurrentValue = 0f;
            counter.Jump = false;
        }

        /// <summary>
        /// A counter is shown only for a positive amount, but the target is stored either way;
        /// UpdateGold(0) hides gold and leaves its target at 0.
        /// </summary>
        private void UpdateCounter(LabelCounter counter, int i)
        {
            counter.SetActive(i > 0);
            counter.TargetValue = i;
        }

        public void UpdateGold(int i)
        {
            UpdateCounter(goldCounter, i);
        }

        public void UpdateGem(int i)
        {
            UpdateCounter(gemCounter, i);
        }

        public void UpdateSupply(int i)
        {
            UpdateCounter(supplyCounter, i);
        }

        public void UpdateTickets(int i)
        {
            UpdateCounter(ticketCounter, i);
        }

        /// <summary>
        /// Passes each counter its own stored target, so all four land on the amounts last given to
        /// the Update methods.
        /// </summary>
        public void JumpToTargetValues()
        {
            goldCounter.JumpToValue(goldCounter.TargetValue);
            gemCounter.JumpToValue(gemCounter.TargetValue);
            supplyCounter.JumpToValue(supplyCounter.TargetValue);
            ticketCounter.JumpToValue(ticketCounter.TargetValue);
        }

        /// <summary>
        /// This method only ever turns animators off. An animator stops when its counter is
        /// inactive or disabled, has reached its target, or targets zero.
        /// </summary>
        public void Update()
        {
            if (!goldCounter.isActiveAndEnabled || goldCounter.IsAtTargetValue || goldCounter.TargetValue == 0)
            {
                goldAnimator.enabled = false;
            }

            if (!gemCounter.isActiveAndEnabled || gemCounter.IsAtTargetValue || gemCounter.TargetValue == 0)
            {
                gemAnimator.enabled = false;
            }

            if (!supplyCounter.isActiveAndEnabled || supplyCounter.IsAtTargetValue || supplyCounter.TargetValue == 0)
            {
                supplyAnimator.enabled = false;
            }

            if (!ticketCounter.isActiveAndEnabled || ticketCounter.IsAtTargetValue || ticketCounter.TargetValue == 0)
            {
                ticketAnimator.enabled = false;
            }
        }

        /// <summary>
        /// Becomes true once Update has switched off all four animators, so it is meant to be
        /// polled after Update each frame.
        /// </summary>
        public bool Finished()
        {
            return !goldAnimator.enabled && !gemAnimator.enabled && !supplyAnimator.enabled && !ticketAnimator.enabled;
        }
    }

    public class CurrencyPanel : Singleton<CurrencyPanel>
    {
        public Animator animator;

        /// <summary>
        /// States per FSM in which the panel must stay hidden; OnStackChanged compares them with
        /// the top of the UI stack.
        /// </summary>
        [SerializeField]
        private List<FSMStates> blockedStates;

        /// <summary>
        /// While set, timed shows from Show(float) are ignored, but the parameterless Show still
        /// forces the panel open.
        /// </summary>
        private bool BlockedScene = false;

        /// <summary>
        /// Count of Show() calls not yet matched by Hide(); it never drops below zero, and while it
        /// is positive the timed countdown is paused.
        /// </summary>
        private int sceneVisible = 0;
        /// <summary>
        /// Seconds left on a timed display; Update counts it down only while sceneVisible is zero.
        /// </summary>
        private float timer = 0;

        public float CurrencyChangeTimeVisible = 1.0f;


        /// <summary>
        /// Subscribes to currency and UI stack changes; OnDestroy removes the same two handlers.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            Currencies.CurrencyChanged += CurrencyChanged;
            UIStack.Stack.StackChanged += OnStackChanged;
        }

        protected override void OnDestroy()
        {
            Currencies.CurrencyChanged -= CurrencyChanged;
            UIStack.Stack.StackChanged -= OnStackChanged;
            base.OnDestroy();
        }

        /// <summary>
        /// Forced show: raises the count, cancels any timed display and plays Visible at once, even
        /// in a blocked scene.
        /// </summary>
        public static void Show()
        {
            Instance.sceneVisible++;
            Instance.timer = 0;
            Instance.animator.SetBool("Visible", true);
            Instance.animator.SetBool("Forced", true);
            Instance.animator.Play("Visible");
        }

        /// <summary>
        /// The timer only ever grows. With CurrencyChangeTimeVisible 1 and timer 3.5, Show(1)
        /// computes 2 and keeps 3.5, while Show(3) raises it to 4.
        /// </summary>
        public static void Show(float TimeVisible)
        {
            if ((Instance.sceneVisible <= 0) && !Instance.BlockedScene)
            {
                if ((TimeVisible + Instance.CurrencyChangeTimeVisible) > Instance.timer)
                {
                    Instance.timer = TimeVisible + Instance.CurrencyChangeTimeVisible;
                }

                Instance.animator.SetBool("Visible", true);
            }
        }

        /// <summary>
        /// Each Hide cancels one Show. Only when the count reaches zero are the timer, both bools
        /// and the Hidden state reset; surplus calls are clamped at zero.
        /// </summary>
        public static void Hide()
        {
            Instance.sceneVisible--;
            if (Instance.sceneVisible < 0)
            {
                Instance.sceneVisible = 0;
            }

            if (Instance.sceneVisible == 0)
            {
                Instance.timer = 0;
                Instance.animator.SetBool("Visible", false);
                Instance.animator.SetBool("Forced", false);

                Instance.animator.Play("Hidden");
            }
        }

        /// <summary>
        /// When the timer crosses zero, only Visible is cleared, and the Animator handles the
        /// transition out.
        /// </summary>
        void Update()
        {
            if (sceneVisible <= 0 && timer > 0)
            {
                timer -= Time.deltaTime;
                if (timer <= 0.0f)
                {
                    animator.SetBool("Visible", false);
                }

            }
        }

        /// <summary>
        /// Any change to any currency gives a timed show. CurrencyChangeTimeVisible is passed in
        /// and Show(float) adds it again, so the default 1 yields 2 seconds.
        /// </summary>
        void CurrencyChanged(Currency currency, int i)
        {
            Show(CurrencyChangeTimeVisible);
        }

        /// <summary>
        /// BlockedScene is cleared first, so leaving a blocked state unblocks the panel. Only
        /// entries for the top state's FSM are checked. The first one listing that state hides the
        /// panel, zeroes the show count and returns.
        /// </summary>
        void OnStackChanged()
        {
            BlockedScene = false;
            FSMState currentFSMState = UIStack.Stack.Peek();
            

            if (currentFSMState != null && blockedStates != null && blockedStates.Count > 0)
            {
                for (int i = 0; i < blockedStates.Count; ++i)
                {
                    FSMStates myblockedStates = blockedStates[i];

                    if (myblockedStates.FSM != currentFSMState.FSM)
                        continue;

                    BlockedScene = myblockedStates.States.Contains(currentFSMState.State);
                    if (BlockedScene)
                    {
                        timer = 0;
                        Instance.animator.Play("Hidden");
                        Instance.animator.SetBool("Visible", false);
                        sceneVisible = 0;
                        return;
                    }
                }
            };
            
        }
    }
}
