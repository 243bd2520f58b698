/*
 * Fades and animates a dialog. A serialized alpha value is pushed to every listed CanvasGroup and
 * registered IAlpha renderer whenever it changes, and both are reset to 0 on Awake and OnEnable in
 * play mode. Open and Close set the animator's Open bool, and when given a callback, wait until
 * layer 0 reaches the Open or Close state and then for that state's length before calling it.
 * Tutorial helpers point the tutorial at the close button.
 */
using System.Collections;
using System.Collections.Generic;

using JetBrains.Annotations;

using Brimedor.StateMachine;

using Prime31;

using TrollsModel.TutorialRules;

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Brimedor
{
    [ExecuteInEditMode]
    public class DialogPanel : BehaviourExt
    {
        [SerializeField]
        private RawImage background;

        [SerializeField]
        private Animator animator;

        /// <summary>
        /// Last alpha applied to the renderers; Update compares against it so SetAlpha runs only
        /// when alpha changes.
        /// </summary>
        private float oldAlpha;
        [SerializeField]
        private float alpha;

        [SerializeField]
        private StackButton closeButton;

        [SerializeField]
        private Camera uiCamera;

        /// <summary>
        /// Cached hash of the Open parameter; 0 means not computed yet.
        /// </summary>
        private int m_OpenParameterId;
        private readonly List<IAlpha> renders = new List<IAlpha>();

        /// <summary>
        /// Used both as the animator bool's name and as the state name WaitUntilDone looks for when
        /// opening.
        /// </summary>
        private const string k_OpenTransitionName = "Open";
        private const string k_ClosedStateName = "Close";

        [SerializeField]
        private List<CanvasGroup> canvasGroups = new List<CanvasGroup>();

        public RawImage Background
        {
            get
            {
                return background;
            }
            set
            {
                background = value;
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

        public Camera camera
        {
            get
            {
                return uiCamera;
            }
        }

        public int OpenParameterId
        {
            get
            {
                {
                    if (m_OpenParameterId == 0)
                    {
                        m_OpenParameterId = Animator.StringToHash(k_OpenTransitionName);
                    }
                    return m_OpenParameterId;
                }
            }
        }

        public void Awake()
        {
            ResetAlpha();
        }

        [UsedImplicitly]
        public void OnEnable()
        {
            ResetAlpha();
        }

        private void ResetAlpha()
        {
            // Guarded so that in edit mode, where ExecuteInEditMode also runs these callbacks, the
            // authored alpha is not reset to 0.
            if (Application.isPlaying)
            {
                oldAlpha = 0;
                alpha = 0;
                RenderUtils.SetAlpha(canvasGroups, alpha);
                RenderUtils.SetAlpha(renders, alpha);
            }
        }

        [UsedImplicitly]
        public void Update()
        {
            // For example, if an animation moves alpha from 0 to 0.4, the next Update applies 0.4
            // and stores it, and further frames skip the calls until alpha moves again.
            if (Mathf.Abs(alpha - oldAlpha) > Mathf.Epsilon)
            {
                oldAlpha = alpha;
                RenderUtils.SetAlpha(canvasGroups, alpha);
                RenderUtils.SetAlpha(renders, alpha);
            }
        }

        public void AddRenderer(IAlpha rend)
        {
            // Null and duplicate renderers are ignored here; AddRenderers below appends its list
            // as given, with no such checks.
            if (rend != null && !renders.Contains(rend))
            {
                renders.Add(rend);
            }
        }

        public bool RemoveRenderer(IAlpha rend)
        {
            return renders.Remove(rend);
        }

        public void PlayAnimationTrigger(string trigger)
        {
            animator.SetTrigger(trigger);
        }

        public void Open(UnityAction finished = null)
        {
            Singleton<Sound>.Instance.PlayOpenWindow();
            animator.SetBool(OpenParameterId, true);
            if (closeButton != null)
            {
                closeButton.Interactable = true;
            }

            if (finished != null)
            {
                // The wait runs on this component, so it stops if this object is deactivated
                // before the Open state is reached.
                StartCoroutine(WaitUntilDone(false, finished));
            }
        }

        public void Close(UnityAction finished = null)
        {
            if (closeButton != null)
            {
                closeButton.Interactable = false;
            }

            // Unlike Open, Close tolerates a missing Sound singleton, animator or close button.
            if (Singleton<Sound>.HasInstance())
            {
                Singleton<Sound>.Instance.PlayCloseWindow();
            }

            if (animator != null)
            {
                animator.SetBool(OpenParameterId, false);
            }

            if (finished != null)
            {
                // The wait is run on a separate coroutine host, so it keeps going after this panel
                // is deactivated.
                AbstractManager.coroutineSurrogate.StartCoroutine(WaitUntilDone(true, finished));
            }
        }

        private IEnumerator WaitUntilDone(bool close, UnityAction finished)
        {
            bool stateReached = false;
            string state = close ? k_ClosedStateName : k_OpenTransitionName;

            while (!stateReached)
            {
                // If the animator's object goes inactive, polling stops, but the length wait and
                // the callback still run.
                if (!animator.gameObject.activeInHierarchy)
                {
                    break;
                }

                AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);
                stateReached = stateInfo.IsName(state);

                yield return new WaitForEndOfFrame();
            }

            AnimatorStateInfo current = animator.GetCurrentAnimatorStateInfo(0);
            // The wait uses the length of whatever state is current once polling ends; for a 0.5
            // second Close state the callback runs about 0.5 seconds after that state is first
            // seen.
            yield return new WaitForSeconds(current.length);
            finished();
        }

        public void UpdateFSMState(FSMState state)
        {
        }

        public void ShowTutorialAtCloseButton(bool force, bool arrow, TutorialFocusRule focus, bool tap, string textKey)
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

            Tutorial.TutorialController.ShowTutorial(CloseButton.TutorialElement, uiCamera, force, arrow, focus, tap, textKey);
        }

        public void ShowTutorialAtBackButton(bool force, bool arrow, TutorialFocusRule focus, bool tap, string textKey)
        {
            // This also targets the CloseButton's tutorial element, with no null check on
            // CloseButton itself.
            if (CloseButton.TutorialElement == null)
            {
                Log.ErrorNullRef("DialogPanel", "BackButton.TutorialElement", this);
                return;
            }

            Tutorial.TutorialController.ShowTutorial(CloseButton.TutorialElement, uiCamera, force, arrow, focus, tap, textKey);
        }

        public void ClearRenderers()
        {
            renders.Clear();
        }

        public void AddRenderers(List<IAlpha> renderers)
        {
            renders.AddRange(renderers);
        }

        public void UpdateLayer(int layer)
        {
            if (CloseButton != null)
            {
                CloseButton.UpdateLayer(layer);
            }
        }

        public void SetInteractable(bool interactable)
        {
            // Interactable and blocksRaycasts switch together, so a disabled panel neither reacts
            // to input nor stops clicks reaching what lies beneath it; IAlpha renderers are not
            // affected.
            foreach (CanvasGroup canvasGroup in canvasGroups)
            {
                canvasGroup.interactable = interactable;
                canvasGroup.blocksRaycasts = interactable;
            }
        }
    }
}
