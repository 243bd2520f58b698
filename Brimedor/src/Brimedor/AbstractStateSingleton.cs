/*
 * A base class for singleton UI panels, each tied to one scene state. After Initialize, it listens
 * for state changes on its own state machine and calls Toggle on entry and exit. On entry it plays
 * its location's tutorial and records the location as viewed. As an entry in the UI stack, its
 * content is shown only while it is on top, and a close button, if set, finishes that location's
 * tutorials.
 */
using System.Collections;
using JetBrains.Annotations;
using Brimedor.StateMachine;
using Brimedor.Tutorial;
using TrollsModel;
using TrollsModel.TutorialRules;
using UnityEngine;

namespace Brimedor
{
    /// <summary>
    /// A panel whose visibility follows one scene state and which plays its location's tutorial on
    /// entry.
    /// </summary>
    public abstract class AbstractStateSingleton<TStateBehaviour> : Singleton<TStateBehaviour>, IPanel, IStackedObject where TStateBehaviour : class
    {

        /// <summary>
        /// Scene is required: its State.FSM decides which state machine this panel listens to.
        /// Location LocationType.None turns off automatic tutorials.
        /// </summary>
        [Header("Abstract Variables")]
        [RequiredField, SerializeField] private SceneState scene;
        [SerializeField] private GameObject content;
        [SerializeField] private LocationType location;
        [SerializeField] private StackButton closeButton;

        public SceneState Scene => scene;
        public GameObject Content
        {
            get
            {
                return content;
            }

            set
            {
                content = value;
            }
        }

        /// <summary>
        /// Only the top panel in the stack shows its content; lower panels hide it and are told
        /// they lost focus.
        /// </summary>
        public void OnStackPositionChanged(bool onTopOfStack)
        {
            // Content must be assigned before the stack reports a position change.
            content.SetActive(onTopOfStack);
            OnFocusChange(onTopOfStack);
        }

        /// <summary>
        /// Hook for subclasses; the base does nothing.
        /// </summary>
        protected virtual void OnFocusChange(bool isOnTop)
        {
            
        }

        public LocationType Location
        {
            get
            {
                return location;
            }

            set
            {
                location = value;
            }
        }

        public StackButton CloseButton
        {
            get
            {
                return closeButton;
            }

            set
            {
                closeButton = value;
            }
        }

        /// <summary>
        /// Unity runs Start as a coroutine. Subclasses can yield on base.Start() to wait, checking
        /// once per frame, until Rules.IsLoaded is true.
        /// </summary>
        [UsedImplicitly]
        public virtual IEnumerator Start()
        {
            while ( Rules.IsLoaded == false )
            {
                yield return null;
            }
        }

        protected override void Initialize()
        {
            // Registered once in Initialize; this class never removes it.
            FSMService.AddStateChangedListener(OnStateChanged);
      
            // Closing the panel also finishes its close tutorial and tutorial guide for this
            // location.
            if (CloseButton != null)
	        {
                CloseButton.AddListener(FinishCloseTutorial);
                CloseButton.AddListener(FinishTutorialGuide);
	        }
        }

        private void FinishCloseTutorial()
        {
            Tutorials.FinishCloseTutorial(Location);
        }
        private void FinishTutorialGuide()
        {
            Tutorials.FinishTutorialGuide(Location);
        }
        protected abstract void Toggle(bool toggle);

        protected virtual void OnStateChanged(FSMDesc fsmDescriptor, StateDesc stateDesc)
        {
            // Ignores changes in other state machines, so panels on other machines are not hidden.
            if (Scene.State.FSM != fsmDescriptor)
            {
                return;
            }

            // Toggle receives false for any other state of the same machine, so subclasses must
            // handle both true and false.
            var isEntered = Scene.State.Is(fsmDescriptor, stateDesc);
            Toggle(isEntered);
            if (!isEntered)
            {
                return;
            }

            // BottomTab panels skip the automatic tutorial but still count as viewed.
            if (Location != LocationType.BottomTab)
            {
                PlayTutorial();
            }
            
            // Runs even when Location is None, where PlayTutorial returns early, so None is still
            // recorded as viewed.
            GameProgress.Instance.AddLocationViewed(Location);
        }

        protected void PlayTutorial()
        {
            if (Location == LocationType.None)
            {
                return;
            }
            
            Tutorials.Instance.PlayTutorial(Location);
        }
        
        /// <summary>
        /// Lets a subpanel play the tutorial of a parent location instead of its own.
        /// </summary>
        protected void PlayTutorial(LocationType parentLocation)
        {
            if (parentLocation == LocationType.None)
            {
                return;
            }

            Tutorials.Instance.PlayTutorial(parentLocation);
        }

        protected void FinishCurrentTutorial()
        {
            Tutorials.FinishCurrentTutorial();
        }

        /// <summary>
        /// The default ignores tutorial actions; subclasses override it to react to them.
        /// </summary>
        public virtual void DoAction(TutorialRule tutorial, TutorialActionRule action)
        {
        }

        /// <summary>
        /// If the close button or its tutorial element is missing, this logs an error and shows
        /// nothing.
        /// </summary>
        protected void ShowTutorialAtCloseButton(Camera pointCamera, TutorialActionRule action, string text)
        {
            if (CloseButton == null)
            {
                Log.ErrorNullRef("DialogPanel", "CloseButton", this);
                return;
            }
            
            if (CloseButton.TutorialElement == null)
            {
                Log.ErrorNullRef("DialogPanel", "CloseButton.TutorialElement", this);
                return;
            }
            // Text is passed only when the action asks for it; otherwise null.
            TutorialController.ShowTutorial(CloseButton.TutorialElement, pointCamera, action.Force, action.Arrow, action.Focus, action.Tap, action.Text ? text : null);
        }

        protected void PopSelf()
        {
            // Pops the entry belonging to this panel's state machine from the UI stack.
            UIStack.Stack.PopSelf(Scene.State.FSM);
        }
    }
}
