/*
 * Component that restyles its Image from an ImageStyleSetting asset, also in edit mode, and adds
 * Shadow or Outline effects when the asset enables them.
 */
using UnityEngine;

namespace Brimedor.Style
{
    [AddComponentMenu( "Brimedor/Styles/Styled Image" )]
    [ExecuteInEditMode]
    public class StyledImage : StyledGraphic<UnityEngine.UI.Image>
    {
        [SerializeField] private ImageStyleSetting imageStyleSetting;

        public ImageStyleSetting ImageStyleSetting
        {
            get { return imageStyleSetting; }

            set
            {
                // Assigning the same asset again does nothing; a different one, null included,
                // restyles at once.
                if ( value != imageStyleSetting )
                {
                    imageStyleSetting = value;
                    OnStyleChanged();
                }
            }
        }

        #region Overrides

        /// <summary>
        /// Stops with a logged error if the asset or the graphic is missing. Effects are added when
        /// they are missing and enabled, but not removed when disabled. StyleShadow and
        /// StyleOutline skip a null effect.
        /// </summary>
        public override void OnStyleChanged()
        {
            if ( ImageStyleSetting == null )
            {
                Log.ErrorNullRef( "GUI", "StyleSetting", this );
                return;
            }

            if ( Graphic == null )
            {
                Log.ErrorNullRef( "GUI", "Graphic", this );
                return;
            }

            ImageStyleSetting.StyleImage( Graphic );

            // shadow
            if ( !Shadow && ImageStyleSetting.ShadowSetting.Enabled )
            {
                Shadow = GameObject.AddComponent<UnityEngine.UI.Shadow>();
            }
            ImageStyleSetting.StyleShadow( Shadow );

            // outline
            if ( !Outline && ImageStyleSetting.OutlineSetting.Enabled )
            {
                Outline = GameObject.AddComponent<UnityEngine.UI.Outline>();
            }
            ImageStyleSetting.StyleOutline( Outline );
        }

        #endregion


    }
}
