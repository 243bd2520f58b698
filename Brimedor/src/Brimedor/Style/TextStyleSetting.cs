/*
 * Text style asset that sets font, size, style, colour and material on a UI Text, adding font
 * settings to the inherited shadow and outline settings.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Brimedor.Style
{
    [Serializable]
    public class TextStyleSetting : GraphicStyleSetting
    {
        [SerializeField] private FontSetting fontSetting;

        public FontSetting FontSetting
        {
            get { return fontSetting; }
            set { fontSetting = value; }
        }

        public void StyleText( Text text, bool forceDefaultFont )
        {
            // When a LocalizationManager instance exists, the font comes from it: the Default font
            // when forced, otherwise the font named by the localised FONT entry. Without one,
            // FontSetting.Font is used. FontSetting must be non-null in both cases.
            if ( Singleton<LocalizationManager>.HasInstance() )
            {
                text.font = forceDefaultFont ? LocalizationManager.GetFont( "Default" ) : LocalizationManager.GetFont( Polyglot.Localization.Get( "FONT" ) );
            }
            else
            {
                text.font = FontSetting.Font;
            }

            text.fontSize = FontSetting.Size;
            text.fontStyle = FontSetting.Style;
            text.color = FontSetting.Color;
            text.material = FontSetting.Material;
        }
    }
}
