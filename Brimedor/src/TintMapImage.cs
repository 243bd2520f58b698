/*
 * A UI Image that feeds a tint-map texture, a blend mode and a colour channel into its material,
 * but only when the material uses the UI/TintMapUI shader. The enums are sent as their integer
 * values, so renumbering them changes what the material receives.
 */
using UnityEngine;

public class TintMapImage : UnityEngine.UI.Image
{
    public enum BlendMode
    {
        Standard = 0,
        Darken = 1,
        Multiply = 2,
        ColorBurn = 3,
        LinearBurn = 4,
        Lighten = 5,
        Screen = 6,
        ColorDodge = 7,
        LinearDodge = 8,
        Overlay = 9,
        HardLight = 10,
        VividLight = 11,
        LinearLight = 12,
        PinLight = 13,
        HardMix = 14,
        Difference = 15,
        Exclusion = 16,
        Subtract = 17,
        Divide = 18,
        Add = 19
    }

    public enum BlendChannel
    { 
        Red = 0,
        Green = 1,
        Blue = 2,
        Alpha = 3,
    }

    public Sprite TintMap;
    public BlendMode blendMode;
    public BlendChannel blendChannel = BlendChannel.Red;

    /// <summary>
    /// Copies sprite, mask and channel from a banner and refreshes at once, since writing TintMap
    /// and blendChannel alone does not update the material.
    /// </summary>
    public void Set(WarchiefAvatar.WarchiefBanner banner) {
        sprite = banner.sprite;
        TintMap = banner.mask;
        blendChannel = banner.colorChannel;
        SomethingChanged();
    }

    public void SomethingChanged()
    {
        UpdateMaterial();
        UpdateGeometry();
    }

    protected override void UpdateMaterial()
    {
        // For any other shader the early return also skips base.UpdateMaterial.
        if (material.shader.name != "UI/TintMapUI")
            return;

        if (TintMap == null)
        {
            material.SetTexture("_TintMap", null);
        }
        else
        {
            material.SetTexture("_TintMap", TintMap.texture);
            // _SpRect is the tint map's rectangle in pixels as (x, y, width, height), not
            // normalized like MegaOutline's _Rect.
            material.SetVector("_SpRect", new Vector4(TintMap.textureRect.xMin, TintMap.textureRect.yMin, TintMap.textureRect.width, TintMap.textureRect.height));
        }

        material.SetInt("_BlendMode", (int)blendMode);
        material.SetInt("_BlendChannel", (int)blendChannel);
        base.UpdateMaterial();
    }
}
