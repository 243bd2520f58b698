/*
 * Base for UI wrappers around one serialized Unity Selectable plus a TutorialButtonElement
 * reference. Subclasses decide how AddListener appends and SetListener replaces handlers.
 * Interactable writes through to the wrapped Selectable, but its getter reports true regardless of
 * that state.
 */
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace Brimedor
{
    public abstract class AbstractSelectable<TSelectable, TAction> : BehaviourExt where TSelectable : Selectable
    {
        /// <summary>
        /// FormerlySerializedAs lets values saved under the field name "button" load into this
        /// field.
        /// </summary>
        [FormerlySerializedAs("button")] [SerializeField] private TSelectable selectable;

        [SerializeField] private TutorialButtonElement tutorialButtonElement;
        public TSelectable Selectable
        {
            get { return selectable;}
            set { selectable = value; }
        }

        public TutorialButtonElement TutorialElement
        {
            get { return tutorialButtonElement;}
            set { tutorialButtonElement = value; }
        }

        public abstract void AddListener(TAction action);
        public abstract void SetListener(TAction action);

        public bool Interactable
        {
            get { return true; }
            set { Selectable.interactable = value; }
        }
    }
}
