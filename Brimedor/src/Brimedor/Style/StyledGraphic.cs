/*
 * Base component that binds a UI graphic of type T, plus optional Shadow and Outline effects, to
 * the global style-change event. It subscribes on Start and unsubscribes on OnDestroy, and
 * subclasses decide in OnStyleChanged how to restyle.
 */
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace Brimedor.Style
{
    public abstract class StyledGraphic<T> : BehaviourExt, IStyled where T : Graphic
    {
        /// <summary>
        /// Keeps references that were saved under the old field name text.
        /// </summary>
        [FormerlySerializedAs("text")]
        [SerializeField] private T graphic;
        [SerializeField] private Shadow shadow;
        [SerializeField] private Outline outline;

        public T Graphic
        {
            get { return graphic; }
            set { graphic = value; }
        }

        public Shadow Shadow
        {
            get { return shadow; }
            set { shadow = value; }
        }

        public Outline Outline
        {
            get { return outline; }
            set { outline = value; }
        }

        [UsedImplicitly]
        public void Start()
        {
            // StyleManager removes any earlier registration before adding, so repeated Starts
            // leave one listener, and it then calls OnStyleChanged once straight away.
            StyleManager.AddOnStyleChangedEvent( this );
        }

        [UsedImplicitly]
        public void OnDestroy()
        {
            StyleManager.StyleChanged.RemoveListener( OnStyleChanged );
        }

        public abstract void OnStyleChanged();

    }
}
