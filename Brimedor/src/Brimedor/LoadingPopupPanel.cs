/*
 * Shows a loading dialog that waits for an outcome and then runs one callback from a shared static
 * LoadingContext. Opening the panel copies the context's timings and text into the panel and
 * resets its clock and flags. Callers then report the result through Success or Failure. Each
 * Update waits until MinLoadingTime has passed, so even a fast result keeps the panel visible for
 * that long. It then runs the success, failure or timeout callback and closes by sending the
 * scene's state machine to OffState.
 */
using JetBrains.Annotations;
using Brimedor;
using Brimedor.StateMachine;
using Polyglot;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Brimedor
{
public class LoadingPopupPanel : StateDialogSingleton<LoadingPopupPanel>
{
    /// <summary>
    /// Settings for one load. By default it waits at least 2 seconds, times out after 10 and shows
    /// the "OFFER_LOADING" key. The timeout action is optional.
    /// </summary>
    public class LoadingContext
    {
        public string LocalizationKey;
        public Action SuccessAction;
        public Action FailureAction;
        public Action TimeoutAction;
        public float MinLoadTime;
        public float MaxLoadTime;
        public object[] Parameters;

        public LoadingContext(Action successAction, Action failureAction, Action timeoutAction = null, string localizationKey = "OFFER_LOADING", float minLoadTime = 2, float maxLoadTime = 10, object[] parameters = null)
        {
            SuccessAction = successAction;
            FailureAction = failureAction;
            TimeoutAction = timeoutAction;

            LocalizationKey = localizationKey;

            MinLoadTime = minLoadTime;
            MaxLoadTime = maxLoadTime;

            Parameters = parameters;
        }
    }

    [SerializeField]
    private LocalizedText text;
    public LocalizedText Text
    {
        get { return text; }
        set { text = value; }
    }

    [SerializeField]
    private float minLoadingTime = 2;
    public float MinLoadingTime
    {
        get { return minLoadingTime; }
        set { minLoadingTime = value; }
    }

    [SerializeField]
    private float maxLoadingTime = 10;
    public float MaxLoadingTime
    {
        get { return maxLoadingTime; }
        set { maxLoadingTime = value; }
    }

    [SerializeField]
    private StateDesc offState;
    public StateDesc OffState
    {
        get { return offState; }
        set { offState = value; }
    }

    /// <summary>
    /// HasInstance is checked first, so this can be read when no panel exists without touching
    /// Instance.
    /// </summary>
    public static bool IsOpened
    {
        get { return HasInstance() && Instance.IsOpen; }
    }

    /// <summary>
    /// Static and shared by every load. It must be assigned before the panel opens, because
    /// Initialize reads it with no null check.
    /// </summary>
    public static LoadingContext Context
    {
        get;
        set;
    }

    private bool hasSucceded;
    private bool hasFailed;

    private float timeOpened = -1;
    protected override void Open()
    {
        base.Open();

        Initialize();
    }

    /// <summary>
    /// Overwrites the inspector timings with the context's values. Clearing both flags keeps a
    /// reopened panel from reusing the previous load's outcome.
    /// </summary>
    private void Initialize()
    {
        minLoadingTime = Context.MinLoadTime;
        maxLoadingTime = Context.MaxLoadTime;

        Text.UpdateLayout(Context.LocalizationKey, Context.Parameters);

        timeOpened = 0;

        hasSucceded = false;
        hasFailed = false;
    }

    [UsedImplicitly]
    public void Update()
    {
        if (!IsOpened)
        {
            return;
        }

        // Nothing is decided before the minimum time. For example, with min 2 and max 10, a
        // Success at 0.5 s fires the callback at about 2 s.
        if (timeOpened >= MinLoadingTime)
        {
            // Success takes priority over failure, and failure over timeout, when more than one
            // applies in the same frame.
            if (hasSucceded)
            {
                if (Context.SuccessAction != null)
                {
                    Context.SuccessAction();
                }
                Close();
            }
            else if (hasFailed)
            {
                if (Context.FailureAction != null)
                {
                    Context.FailureAction();
                }
                Close();
            }
            else if (timeOpened >= MaxLoadingTime) 
            {
                if (Context.TimeoutAction != null)
                {
                    Context.TimeoutAction();
                }
                else if (Context.FailureAction != null)
                {
                    Context.FailureAction();
                }
                Close();
            }
        }

        // The clock advances after the checks, so a decision uses the time reached by the previous
        // frame.
        timeOpened += Time.deltaTime;
    }

    /// <summary>
    /// Success and Failure only set a flag. The callback runs on a later Update, once the minimum
    /// time is met.
    /// </summary>
    public void Success()
    {
        hasSucceded = true;
    }

    public void Failure()
    {
        hasFailed = true;
    }

    /// <summary>
    /// Closing is a state transition rather than a direct hide. The panel stays open until the
    /// state machine leaves its state.
    /// </summary>
    public void Close()
    {
        FSMService.Go(Scene.State.FSM, OffState);
    }
}
}
