/*
 * An asset holding shadow and outline settings, which copies their colour and distance onto Unity
 * UI Shadow and Outline effects; subclasses add the settings for a specific kind of graphic.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Brimedor.Style
{
    public class GraphicStyleSetting : ScriptableObject
    {
        [SerializeField] private ShadowSetting shadowSetting;
        [SerializeField] private ShadowSetting outlineSetting;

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
        /// A missing or destroyed shadow is skipped, because Unity's overloaded bool check is false
        /// for both. The Enabled flag is not read here, so callers decide whether the effect
        /// exists.
        /// </summary>
        public void StyleShadow( Shadow shadow )
        {
            if ( !shadow )
            {
                return;
            }

            shadow.effectColor = ShadowSetting.Color;
            shadow.effectDistance = ShadowSetting.Distance;
        }

        public void StyleOutline( Outline outline )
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
