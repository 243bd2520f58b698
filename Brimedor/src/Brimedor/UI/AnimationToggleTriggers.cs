/*
 * Groups the five Animator trigger names a toggle uses for its on, off, highlighted, pressed and
 * disabled states. They are serialized so each name can be changed in the inspector, and they can
 * also be read or replaced through the matching properties. The field initializers give the
 * default names when the object is first created.
 */
using System;

using UnityEngine;

namespace Brimedor.UI {
    [Serializable]
    public class AnimationToggleTriggers {
        [SerializeField]
        private string onTrigger = "On";
        [SerializeField]
        private string offTrigger = "Off";

        [SerializeField]
        private string highlightedTrigger = "Highlighted";
        [SerializeField]
        private string pressedTrigger = "Pressed";

        [SerializeField]
        private string disabledTrigger = "Disabled";

        public string OffTrigger {
            get { return offTrigger; }
            set { offTrigger = value; }
        }

        public string OnTrigger {
            get { return onTrigger; }
            set { onTrigger = value; }
        }

        public string HighlightedTrigger {
            get { return highlightedTrigger; }
            set { highlightedTrigger = value; }
        }

        public string PressedTrigger {
            get { return pressedTrigger; }
            set { pressedTrigger = value; }
        }

        public string DisabledTrigger {
            get { return disabledTrigger; }
            set { disabledTrigger = value; }
        }
    }
}
