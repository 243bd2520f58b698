/*
 * Tutorial target that carries a SlotButton reference instead of a Button, and inherits anchor
 * defaults and registration from TutorialElement.
 */
namespace Brimedor {
    using UnityEngine;

    public class TutorialSlotButtonElement : TutorialElement {
        #region Fields

        [SerializeField]
        private SlotButton button;

        #endregion

        #region Properties

        public SlotButton Button {
            get {
                return this.button;
            }

            set {
                this.button = value;
            }
        }

        #endregion
    }
}
