using System.Collections;
using System.Collections.Generic;
using TrollsModel.TutorialRules;
using UnityEngine;
using UnityEngine.UI;

namespace Brimedor.Tutorial
{
    /// <summary>
    /// Shows and hides the tutorial's pointers on the elements that registered with it: the arrow,
    /// the focus, a tapping or dragging hand, the tips text and cutscenes. A forced step leaves only
    /// its element usable: the other registered buttons are switched off until EndForcing. The
    /// statics work without an instance; what needs one is skipped while there is none.
    /// </summary>
    public class TutorialController : Singleton<TutorialController>
    {
        [SerializeField]
        private Camera tutorialCamera;
        [SerializeField]
        private Transform handTap;
        [SerializeField]
        private Transform handDrag;
        /// <summary>
        /// Seconds of one drag; the hand starts over after each.
        /// </summary>
        [SerializeField]
        private float dragDuration = 1.5f;
        /// <summary>
        /// Found by the name in the StartCutscene action's Entity.
        /// </summary>
        [SerializeField]
        private List<CutsceneScript> cutscenes = new List<CutsceneScript>();

        private static readonly List<TutorialElement> Elements = new List<TutorialElement>();
        private static readonly List<Button> BlockedButtons = new List<Button>();

        private Vector3 dragStart;
        private Vector3 dragEnd;
        private float dragTime;
        private Coroutine closeTips;

        /// <summary>
        /// The object the current step waits on, null when no step is forced.
        /// </summary>
        public static GameObject ForcedGameObject { get; private set; }

        public static void AddTutorialElement(TutorialElement element)
        {
            if (element != null && !Elements.Contains(element))
            {
                Elements.Add(element);
            }
        }

        public static void AddTutorialElement(ButtonContent content)
        {
            AddTutorialElement(content.TutorialElement);
        }

        public static void RemoveElement(ButtonContent content)
        {
            Elements.Remove(content.TutorialElement);
        }

        /// <summary>
        /// Points at the element: arrow, focus and tapping hand each as asked, the tips text when a
        /// key is given. pointCamera sees the element; null takes its position as it is.
        /// </summary>
        public static void ShowTutorial(TutorialElement element, Camera pointCamera, bool force, bool arrow, TutorialFocusRule focus, bool tap, string textKey)
        {
            if (element == null)
            {
                Log.ErrorNullRef("Tutorial", "TutorialElement");
                return;
            }
            if (arrow && Singleton<TutorialArrow>.HasInstance())
            {
                Singleton<TutorialArrow>.Instance.Show(element.ArrowPoint, pointCamera);
            }
            if (focus != null && Singleton<TutorialFocus>.HasInstance())
            {
                Singleton<TutorialFocus>.Instance.Show(element.FocusPoint, focus, pointCamera);
            }
            if (tap && HasInstance())
            {
                Instance.Place(Instance.handTap, element.TapPoint.position, pointCamera);
            }
            if (textKey != null)
            {
                ShowTips(textKey);
            }
            if (force)
            {
                Force(element.GameObject);
            }
        }

        /// <summary>
        /// The arrow (questionnaire) on the element, with no hand or text.
        /// </summary>
        public static void ShowTutorial(TutorialElement element, Camera pointCamera, bool forced, bool questionnaire, TutorialFocusRule focusRule = null)
        {
            ShowTutorial(element, pointCamera, forced, questionnaire, focusRule, false, null);
        }

        public static void ShowTutorial(TutorialElement element, Camera pointCamera, TutorialActionRule rule, string textKey)
        {
            ShowTutorial(element, pointCamera, rule.Force, rule.Arrow, rule.Focus, rule.Tap, textKey);
        }

        /// <summary>
        /// A hand dragging from the element to a grid cell; focus puts the default focus on the
        /// element.
        /// </summary>
        public static void ShowHandDrag(TutorialElement element, Vector2 grid, Camera pointCamera, Camera gridCamera, bool force, bool focus)
        {
            if (HasInstance())
            {
                Instance.Drag(Instance.Map(element.TapPoint.position, pointCamera), Instance.Map(grid, gridCamera));
            }
            if (focus && Singleton<TutorialFocus>.HasInstance())
            {
                Singleton<TutorialFocus>.Instance.Show(element.FocusPoint, TutorialFocusRule.Default, pointCamera);
            }
            if (force)
            {
                Force(element.GameObject);
            }
        }

        public static void ShowHandDrag(Vector2 gridA, Vector2 gridB, Camera cameraA, Camera cameraB, GameObject forcedObject)
        {
            if (HasInstance())
            {
                Instance.Drag(Instance.Map(gridA, cameraA), Instance.Map(gridB, cameraB));
            }
            if (forcedObject != null)
            {
                Force(forcedObject);
            }
        }

        /// <summary>
        /// A hand tapping a grid cell seen by gridCamera, drawn in handCamera's view.
        /// </summary>
        public static void ShowHandTap(Vector2 grid, Camera gridCamera, Camera handCamera, GameObject forcedObject)
        {
            if (HasInstance())
            {
                Instance.Place(Instance.handTap, Map(grid, gridCamera, handCamera), null);
            }
            if (forcedObject != null)
            {
                Force(forcedObject);
            }
        }

        /// <summary>
        /// A copy of prefab flying from a grid position to target, a point in targetCamera's view.
        /// </summary>
        public static void ShowPrefabMove(GameObject prefab, Vector2 position, Camera gridCamera, Vector3 target, Camera targetCamera)
        {
            Singleton<TutorialPrefabMove>.Instance.Move(prefab, Map(position, gridCamera, targetCamera), target);
        }

        public static void ShowTips(string textKey)
        {
            if (Singleton<TutorialTips>.HasInstance())
            {
                Singleton<TutorialTips>.Instance.Show(textKey);
            }
        }

        public static void CloseTips()
        {
            if (Singleton<TutorialTips>.HasInstance())
            {
                Singleton<TutorialTips>.Instance.Close();
            }
        }

        /// <summary>
        /// Tips that close by themselves after the given real seconds, unless shown again before.
        /// </summary>
        public void ShowTipsLimitedByTime(float seconds, string textKey)
        {
            ShowTips(textKey);
            if (closeTips != null)
            {
                StopCoroutine(closeTips);
            }
            closeTips = StartCoroutine(CloseTipsAfter(seconds));
        }

        private IEnumerator CloseTipsAfter(float seconds)
        {
            yield return new WaitForSecondsRealtime(seconds);
            closeTips = null;
            CloseTips();
        }

        /// <summary>
        /// Plays the cutscene the tutorial's action names; its end finishes the tutorial.
        /// </summary>
        public static void ShowCutscene(TutorialRule tutorial)
        {
            string cutsceneName = tutorial.Action.Entity;
            CutsceneScript script = Instance.cutscenes.FindFirstOrDefault(c => c != null && c.name == cutsceneName);
            if (script == null)
            {
                Log.Error("Tutorial", "No cutscene '" + cutsceneName + "' for tutorial " + tutorial.Name);
                return;
            }
            Cutscene.StartCutscene(tutorial.Location, script, Tutorials.FinishCurrentTutorial);
        }

        public static void HideHandDrag()
        {
            if (HasInstance() && Instance.handDrag != null)
            {
                Instance.handDrag.gameObject.SetActive(false);
            }
        }

        public static void HideHandTap()
        {
            if (HasInstance() && Instance.handTap != null)
            {
                Instance.handTap.gameObject.SetActive(false);
            }
        }

        public static void HideArrow()
        {
            if (Singleton<TutorialArrow>.HasInstance())
            {
                Singleton<TutorialArrow>.Instance.Hide();
            }
        }

        /// <summary>
        /// Fades a shown focus out.
        /// </summary>
        public static void HideFocus()
        {
            if (Singleton<TutorialFocus>.HasInstance() && Singleton<TutorialFocus>.Instance.CurrentPoint != null)
            {
                Singleton<TutorialFocus>.Instance.FinishStart();
            }
        }

        /// <summary>
        /// Gives the buttons switched off by the forced step back.
        /// </summary>
        public static void EndForcing()
        {
            ForcedGameObject = null;
            for (int i = 0; i < BlockedButtons.Count; i++)
            {
                if (BlockedButtons[i] != null)
                {
                    BlockedButtons[i].interactable = true;
                }
            }
            BlockedButtons.Clear();
        }

        private static void Force(GameObject forced)
        {
            ForcedGameObject = forced;
            for (int i = 0; i < Elements.Count; i++)
            {
                var element = Elements[i] as TutorialButtonElement;
                if (element == null || element.GameObject == forced || element.Button == null || !element.Button.interactable)
                {
                    continue;
                }
                element.Button.interactable = false;
                BlockedButtons.Add(element.Button);
            }
        }

        /// <summary>
        /// A point seen by pointCamera, moved to where toCamera shows the same spot on screen; with
        /// either camera missing the point stays.
        /// </summary>
        private static Vector3 Map(Vector3 point, Camera pointCamera, Camera toCamera)
        {
            if (pointCamera == null || toCamera == null)
            {
                return point;
            }
            return toCamera.ScreenToWorldPoint(pointCamera.WorldToScreenPoint(point));
        }

        private Vector3 Map(Vector3 point, Camera pointCamera)
        {
            return Map(point, pointCamera, tutorialCamera);
        }

        private void Place(Transform hand, Vector3 point, Camera pointCamera)
        {
            hand.position = Map(point, pointCamera);
            hand.gameObject.SetActive(true);
        }

        private void Drag(Vector3 start, Vector3 end)
        {
            dragStart = start;
            dragEnd = end;
            dragTime = 0;
            Place(handDrag, start, null);
        }

        public void LateUpdate()
        {
            if (handDrag == null || !handDrag.gameObject.activeSelf)
            {
                return;
            }
            dragTime += Time.unscaledDeltaTime;
            handDrag.position = Vector3.Lerp(dragStart, dragEnd, dragTime % dragDuration / dragDuration);
        }
    }
}
