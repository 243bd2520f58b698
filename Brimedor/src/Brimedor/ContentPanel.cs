/*
 * Wraps a serialized GameObject so UI code can show, hide or toggle it and ask whether it is
 * active in the hierarchy. A missing object is logged by SetActive rather than thrown.
 */
using System;
using JetBrains.Annotations;
using UnityEngine;

namespace Brimedor {
    [Serializable]
    public class ContentPanel {
        [UnityEngine.SerializeField]
        GameObject content;
        public GameObject Content {
            get { return content; }
            set { content = value; }
        }

        public bool IsActive {
            get { return HasContent && Content.activeInHierarchy; }
        }

        public bool HasContent {
            get { return Content != null; }
        }

        [UnityEngine.SerializeField]
        Transform transform;
        public Transform Transform {
            get {
                // Caches the content's transform on first read when none was serialized; this
                // dereferences Content, so Content must be set by then.
                if (transform == null) {
                    transform = Content.transform;
                }
                return transform;
            }
            set { transform = value; }
        }

        public void SetActive(bool isToggled) {
            if (Content != null) {
                Content.SetActive(isToggled);
            }
            else {
                Log.ErrorNullRef("GUI", this + ".Content", content);
            }
        }

        [UsedImplicitly]
        public void Toggle () {
            // Flips activeSelf, not activeInHierarchy, so under an inactive parent this changes
            // the panel's own flag while IsActive stays false.
            SetActive(!Content.activeSelf);
        }
    }
}
