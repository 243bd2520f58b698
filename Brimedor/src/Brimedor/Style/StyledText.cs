/*
 * Component that styles a UI Text from a TextStyleSetting asset and keeps it in step with both
 * style changes and language changes. A style change reapplies the text settings, then creates,
 * reuses, restyles or destroys the Shadow and Outline effects to match the asset's Enabled flags.
 * A localisation callback only reapplies the text settings, which pick the current language's
 * font. It also runs in edit mode, so effects are added and removed while editing.
 */
using Polyglot;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace Brimedor.Style
{
    [AddComponentMenu( "Brimedor/Styles/Styled Text" )]
    [ExecuteInEditMode]
    [RequireComponent( typeof( Text ) )]
    public class StyledText : StyledGraphic<Text>, ILocalize
    {
        #region Inspector Fields And Properties

        [FormerlySerializedAs( "styleSetting" )]
        [SerializeField] private TextStyleSetting textStyleSetting;

        public TextStyleSetting TextStyleSetting
        {
            get { return textStyleSetting; }

            set
            {
                // The same asset again is ignored; a new one restyles immediately.
                if ( value != textStyleSetting )
                {
                    textStyleSetting = value;
                    OnStyleChanged();
                }
            }
        }

        #endregion

        #region Localization Language Flag Edit

        /// <summary>
        /// Passed to StyleText so the localisation manager's Default font is used instead of the
        /// font named for the current language.
        /// </summary>
        public bool ForceDefaultFont;

        #endregion

        /* Add To ILocalize Listeners, Use OnLocalized To Style Text */

        #region Unity Messages

        private void Start()
        {
            // Registers with the Polyglot localisation instance so OnLocalize runs on language
            // changes; OnDestroy removes it again.
            Localization.Instance.AddOnLocalizeEvent( this );
        }

        private void OnDestroy()
        {
            Localization.Instance.RemoveOnLocalizeEvent( this );
        }

        #endregion

        #region ILocalize

        /// <summary>
        /// Restyles only the text and leaves shadow and outline as they are; logs and returns when
        /// no asset is set.
        /// </summary>
        public void OnLocalize()
        {
            if ( TextStyleSetting == null )
            {
                Log.ErrorNullRef( "GUI", "StyleSetting", this );
                return;
            }

            TextStyleSetting.StyleText( Graphic, ForceDefaultFont );
        }

        #endregion

        #region Overrides

        public override void OnStyleChanged()
        {
            if ( TextStyleSetting == null )
            {
                Log.ErrorNullRef( "GUI", "StyleSetting", this );
                return;
            }

            // Text comes first, then shadow, then outline. Both effect updates read the asset
            // without their own null check, so the early return above guards them.
            TextStyleSetting.StyleText( Graphic, ForceDefaultFont );
            UpdateShadow();
            UpdateOutline();
        }

        #endregion

        #region Style Methods

        /// <summary>
        /// Finds or reuses a Shadow, makes its existence match ShadowSetting.Enabled, then copies
        /// colour and distance onto it.
        /// </summary>
        private void UpdateShadow()
        {
            if ( !Shadow )
            {
                // sets reference without creating
                var existingShadow = GameObject.GetComponent<UnityEngine.UI.Shadow>();
                // Outline derives from Shadow, so GetComponent<Shadow> can return an Outline; that
                // case is excluded so the outline is not adopted as the shadow.
                if ( existingShadow != null && !( existingShadow is Outline ) )
                {
                    Shadow = existingShadow;
                }
            }

            // create or destroy as per settings
            if ( !Shadow && TextStyleSetting.ShadowSetting.Enabled )
            {
                Shadow = GameObject.AddComponent<UnityEngine.UI.Shadow>();
            }
            // only need to destroy if its being serialised
            else if ( Shadow && !TextStyleSetting.ShadowSetting.Enabled )
            {
                DestroyComponent( Shadow );
                // Clearing the reference after destroying means StyleShadow gets null and skips
                // it.
                Shadow = null;
            }

            TextStyleSetting.StyleShadow( Shadow );
        }

        private void UpdateOutline()
        {
            if ( !Outline )
            {
                // This lookup needs no type filter, because GetComponent<Outline> returns only
                // Outlines.
                Outline = GameObject.GetComponent<UnityEngine.UI.Outline>();
            }

            if ( !Outline && TextStyleSetting.OutlineSetting.Enabled )
            {
                Outline = GameObject.AddComponent<UnityEngine.UI.Outline>();
            }
            else if ( Outline && !TextStyleSetting.OutlineSetting.Enabled )
            {
                DestroyComponent( Outline );
                Outline = null;
            }

            TextStyleSetting.StyleOutline( Outline );
        }

        /// <summary>
        /// Destroy is deferred to the end of the frame and is used in play mode, while edit mode
        /// needs DestroyImmediate. The false argument keeps assets from being destroyed.
        /// </summary>
        private void DestroyComponent( Component c )
        {
            if ( Application.isPlaying )
            {
                Destroy( c );
            }
            else if ( Application.isEditor )
            {
                DestroyImmediate( c, false );
            }
        }

        #endregion
    }
}
