/*
 * Places an on-screen arrow over a target transform that may be drawn by another camera, mapping
 * its position through screen space into the tutorial camera's world. Show records the target and
 * camera, positions the arrow at once and activates the content. LateUpdate repositions it while
 * the target reports a transform change, and Hide clears the target so updates stop. Initialize
 * calls Hide, so the arrow starts hidden.
 */
using System;
using JetBrains.Annotations;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Brimedor.Tutorial
{
    public class TutorialArrow : Singleton<TutorialArrow>
    {
        [SerializeField]
        private Transform debugTransform;
        [SerializeField]
        private Camera tutorialCamera;
        [SerializeField]
        private ContentPanel arrowContent;
        [SerializeField]
        private Transform arrow;

        public Transform CurrentPoint { get; set; }
        public Camera CurrentCamera { get; set; }

        protected override void Initialize()
        {
            base.Initialize();
            Hide();
        }

        [UsedImplicitly]
        public virtual void Start()
        {}

        public void Show(Transform point, Camera pointCamera)
        {
            CurrentCamera = pointCamera;
            CurrentPoint = point;
            UpdatePosRot();
            arrowContent.SetActive(true);
        }

        private void UpdatePosRot()
        {
            var worldPos = CurrentPoint.position;
            // With no camera, the target's world position is used as it is.
            if (CurrentCamera != null)
            {
                worldPos = CurrentCamera.WorldToScreenPoint(worldPos);
                worldPos = tutorialCamera.ScreenToWorldPoint(worldPos);
            }
            arrow.position = worldPos;

            // Rebuilding the local position from only x and y sets local z to 0, keeping the arrow
            // on its parent's plane.
            var pos = arrow.localPosition;
            arrow.localPosition = new Vector3(pos.x, pos.y);

            var eulerAngles = CurrentPoint.eulerAngles;
            arrow.eulerAngles = eulerAngles;
        }

        public void Hide()
        {
            CurrentPoint = null;
            if (!arrowContent.IsActive)
            {
                return;
            }

            arrowContent.SetActive(false);
        }

        [UsedImplicitly]
        public void LateUpdate()
        {
            if (CurrentPoint != null && CurrentPoint.hasChanged)
            {
                UpdatePosRot();
            }
        }
    }
}
