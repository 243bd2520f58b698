/*
 * An asset combining font, shadow and outline settings that copies them onto a UI Text and onto
 * that text's Shadow and Outline effects.
 */
using UnityEngine;

namespace Brimedor.Style
{
    [System.Serializable]
    public class StyleSetting : ScriptableObject
    {
        [SerializeField] private FontSetting fontSetting;
        [SerializeField] private ShadowSetting shadowSetting;
        [SerializeField] private ShadowSetting outlineSetting;

        public FontSetting FontSetting
        {
            get { return fontSetting; }
            set { fontSetting = value; }
        }

        public ShadowSetting ShadowSetting
        {
            get { return shadowSetting; }
            set { shadowSetting = value; }
        }

        public ShadowSetting OutlineSetting
        {
            get { return outlineSetting; }
            set { outlineSetting = value; }
        }

        /// <summary>
        /// Requires a non-null text and a non-null FontSetting. It sets font, size, style and
        /// colour but, unlike TextStyleSetting, leaves the material unchanged and ignores
        /// localisation.
        /// </summary>
        public void StyleText( UnityEngine.UI.Text text )
        {
            text.font = FontSetting.Font;
            text.fontSize = FontSetting.Size;
            text.fontStyle = FontSetting.Style;
            text.color = FontSetting.Color;
        }

        /// <summary>
        /// Missing or destroyed effects are skipped, and the Enabled flags are not consulted here.
        /// </summary>
        public void StyleShadow( UnityEngine.UI.Shadow shadow )
        {
            if ( !shadow )
            {
                return;
            }

            shadow.effectColor = ShadowSetting.Color;
            shadow.effectDistance = ShadowSetting.Distance;
        }

        public void StyleOutline( UnityEngine.UI.Outline outline )
        {
            if ( !outline )
            {
                return;
            }

            outline.effectColor = OutlineSetting.Color;
            outline.effectDistance = OutlineSetting.Distance;
        }
    }
}
