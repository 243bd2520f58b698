/*
 * Marks scene objects that a tutorial can point at. TutorialElement holds four anchor transforms,
 * for an arrow, a focus, a tap and a text. On Awake it replaces each unset anchor with the
 * element's own Transform and then registers itself with TutorialController. TutorialButtonElement
 * adds a serialized Button reference.
 */
namespace Brimedor {
    using UnityEngine;
    using UnityEngine.UI;

    public class TutorialButtonElement : TutorialElement {
        #region Fields

        [SerializeField]
        private Button button;

        #endregion

        #region Properties

        public Button Button {
            get {
                return this.button;
            }

            set {
                this.button = value;
            }
        }

        #endregion
    }
}namespace Brimedor
{
    using Brimedor.Tutorial;
    using UnityEngine;

    /// <summary>
    /// Base for tutorial targets: subclasses add the control being targeted, while the anchors and
    /// registration stay here.
    /// </summary>
    public class TutorialElement : BehaviourExt
    {
        #region Fields

        [SerializeField]
        private Transform arrowPoint;

        [SerializeField]
        private Transform focusPoint;

        [SerializeField]
        private Transform tapPoint;

        [SerializeField]
        private Transform textPoint;

        #endregion

        #region Properties

        public Transform ArrowPoint
        {
            get
            {
                return this.arrowPoint;
            }

            set
            {
                this.arrowPoint = value;
            }
        }

        public Transform FocusPoint
        {
            get
            {
                return this.focusPoint;
            }

            set
            {
                this.focusPoint = value;
            }
        }

        public Transform TapPoint
        {
            get
            {
                return this.tapPoint;
            }

            set
            {
                this.tapPoint = value;
            }
        }

        public Transform TextPoint
        {
            get
            {
                return this.textPoint;
            }

            set
            {
                this.textPoint = value;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Defaults are filled before registering, so the controller receives the element with all
        /// four anchors assigned. An element with none set in the inspector has all four at its own
        /// Transform.
        /// </summary>
        public void Awake()
        {
            if (this.ArrowPoint == null)
            {
                this.ArrowPoint = this.Transform;
            }

            if (this.FocusPoint == null)
            {
                this.FocusPoint = this.Transform;
            }

            if (this.TapPoint == null)
            {
                this.TapPoint = this.Transform;
            }

            if (this.TextPoint == null)
            {
                this.TextPoint = this.Transform;
            }

            TutorialController.AddTutorialElement(this);
        }

        #endregion
    }
}
