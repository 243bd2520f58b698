using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Events;

namespace Brimedor.Style
{
    /// <summary>
    /// Static broadcast of style changes to every registered styled component.
    /// </summary>
    public static class StyleManager
    {
        /* Used For Backwards Compatibility */

        [Tooltip( "This event is invoked every time a style is changed." )]
        public static readonly UnityEvent StyleChanged = new UnityEvent();
        public const string OnStyleChanged = "OnStyleChanged";

        public static void InvokeOnStyleChanged()
        {
            if ( StyleChanged != null )
            {
                StyleChanged.Invoke();
            }
        }

        public static void AddOnStyleChangedEvent( [NotNull]IStyled styled )
        {
            if ( styled == null )
            {
                throw new System.NullReferenceException( "styled" );
            }

            if ( StyleChanged != null )
            {
                // Removing first keeps one listener per component even when registration runs more
                // than once.
                StyleChanged.RemoveListener( styled.OnStyleChanged ); // should only ever have one, this prevents adding multiple when editing prefabs
                StyleChanged.AddListener( styled.OnStyleChanged );
            }

            // Applies the current style straight away, so a component is styled before any change
            // event fires.
            styled.OnStyleChanged(); // make sure is formatted for its first use
        }
    }
}
