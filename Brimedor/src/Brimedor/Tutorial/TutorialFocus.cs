/*
 * Draws a circular spotlight over a target, built from a circle plus top, bottom, left and right
 * masking rectangles that UpdateSize lays out. Show stores the rule, target and camera, positions
 * the focus, applies the opening alpha at time 0, activates the content and schedules the opening
 * for the current time plus the rule's delay. LateUpdate then grows the diameter and the alpha
 * over the rule's start duration. FinishStart stamps an end time, from which LateUpdate fades the
 * canvas group out over the end duration and then calls Hide. Hide resets both timers to -1, which
 * LateUpdate reads as no animation running.
 */
using System.Collections;
using JetBrains.Annotations;
using TrollsModel.TutorialRules;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Brimedor.Tutorial
{
    public class TutorialFocus : Singleton<TutorialFocus>
    {
        [SerializeField]
        private AnimationCurve openSize;
        [SerializeField]
        private AnimationCurve openAlpha;
        [SerializeField]
        private AnimationCurve closeAlpha;
        [SerializeField]
        private Transform debugTransform;
        [SerializeField]
        private RectTransform circle;
        [SerializeField]
        private RectTransform top;
        [SerializeField]
        private RectTransform bottom;
        [SerializeField]
        private RectTransform left;
        [SerializeField]
        private RectTransform right;
        [SerializeField]
        private Camera tutorialCamera;
        [SerializeField]
        private ContentPanel content;
        [SerializeField]
        private CanvasGroup canvasGroup;
        [SerializeField]
        private Transform focus;

        /// <summary>
        /// Rule that supplies delay, durations, diameters and offsets; Show sets it, Hide clears
        /// it, and LateUpdate needs it.
        /// </summary>
        TutorialFocusRule current;
        /// <summary>
        /// Times are in Time.time seconds; -1 means the phase is not scheduled.
        /// </summary>
        private float startTime = -1;
        private float endTime = -1;

        public Transform CurrentPoint { get; set; }
        public Camera CurrentCamera { get; set; }

        public bool IsFocusing { get; set; }
        public bool IsFinishing { get; set; }

        protected override void Initialize()
        {
            base.Initialize();
            Hide();
        }

        [UsedImplicitly]
        public IEnumerator Start()
        {
            // Sets a starting layout with a 300-unit diameter before any focus is shown.
            UpdateSize(300);
            yield return null;
        }

        private void UpdateSize(float diameter)
        {
            circle.sizeDelta = new Vector2(diameter, diameter);
            // Each mask piece sits half a diameter from the centre, so 300 gives ±150; top and
            // bottom are as wide as the circle and 3000 tall.
            var pos = diameter / 2;
            left.localPosition = (Vector2)new Vector3(-pos, 0);
            left.anchoredPosition = new Vector2(-pos, 0);
            right.localPosition = (Vector2)new Vector3(pos, 0);
            right.anchoredPosition = new Vector2(pos, 0);
            bottom.localPosition = (Vector2)new Vector3(0, -pos);
            bottom.anchoredPosition = new Vector2(0, -pos);
            bottom.sizeDelta = new Vector2(diameter, 3000);
            top.localPosition = (Vector2)new Vector3(0, pos);
            top.anchoredPosition = new Vector2(0, pos);
            top.sizeDelta = new Vector2(diameter, 3000);
        }

        public void Show(Transform point, TutorialFocusRule rule, Camera pointCamera)
        {
            if (rule == null)
            {
                Log.ErrorNullRef("TutorialFocus", "rule", this);
                return;
            }
            IsFocusing = true;
            current = rule;
            CurrentCamera = pointCamera;
            CurrentPoint = point;
            UpdatePos();
            UpdateAlpha(0);
            if (content != null)
            {
                content.SetActive(true);
            }
            else
            {
                Log.ErrorNullRef("TutorialFocus", "content", this);
            }
            // The opening begins Delay seconds from now; until then the focus keeps the alpha set
            // by UpdateAlpha(0).
            startTime = Time.time + rule.Delay;
        }

        private void UpdatePos()
        {
            var worldPos = CurrentPoint.position;
            if (CurrentCamera != null)
            {
                worldPos = CurrentCamera.WorldToScreenPoint(worldPos);
                // The z from WorldToScreenPoint, the depth from the target's camera, becomes the
                // depth that ScreenToWorldPoint uses in the tutorial camera.
                worldPos = tutorialCamera.ScreenToWorldPoint(worldPos);
            }
            focus.position = worldPos;
            var pos = focus.localPosition;
            // The rule's offsets are added in local space after the conversion.
            focus.localPosition = new Vector3(pos.x + current.XOffset, pos.y + current.YOffset);
        }

        public void Hide()
        {
            CurrentPoint = null;
            current = null;
            IsFinishing = false;
            endTime = -1;
            startTime = -1;
            if (!content.IsActive)
            {
                return;
            }

            content.SetActive(false);
        }

        public void FinishStart()
        {
            IsFinishing = true;
            endTime = Time.time;
        }
        
        [UsedImplicitly]
        public void LateUpdate()
        {
            if (!content.IsActive) return;
            if (CurrentPoint == null) { return; }
            if (current == null)
            {
                Log.ErrorNullRef("TutorialFocus", "current", null);
                return;
            }
            var time = Time.time;
            if (startTime >= 0 && time > startTime)
            {
                UpdatePos();
                var delta = time - startTime;
                // Example: with StartDuration 0.5, being 0.25 s past startTime gives 0.5.
                // Mathf.Lerp clamps its factor, so a curve value above 1 still yields at most
                // Diameter.
                var normalizedTime = delta / current.StartDuration;
                var diameter = Mathf.Lerp(current.StartDiameter, current.Diameter, openSize.Evaluate(normalizedTime));
                UpdateSize(diameter);
                UpdateAlpha(normalizedTime);
                // Once the opening completes, startTime returns to -1 so it is not replayed, and
                // IsFocusing reports false.
                if (normalizedTime >= 1)
                {
                    IsFocusing = false;
                    startTime = -1;
                }
            }
            if (endTime >= 0)
            {
                var delta = time - endTime;
                var normalizedTime = delta / current.EndDuration;
                // The close curve turns the elapsed fraction into a factor, so the alpha falls
                // from 1 to 0.
                var alpha = Mathf.Lerp(1, 0, closeAlpha.Evaluate(normalizedTime));
                canvasGroup.alpha = alpha;
                if (normalizedTime >= 1)
                {
                    FinishEnd();
                }
            }
            // Outside the opening phase, this keeps the focus on a moving target.
            if (CurrentPoint != null && CurrentPoint.hasChanged)
            {
                UpdatePos();
            }
        }

        private void UpdateAlpha(float normalizedTime)
        {
            // Without an open curve, the alpha is left unchanged.
            if (openAlpha == null) return;
            var alpha = Mathf.Lerp(0, 1, openAlpha.Evaluate(normalizedTime));
            if (canvasGroup != null)
            {
                canvasGroup.alpha = alpha;
            }
        }

        private void FinishEnd()
        {
            Hide();
        }
    }
}
