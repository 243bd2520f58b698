/*
 * Drives a set of MegaImages from shared settings every frame. Start records each image's original
 * colour, overbright and decolour, and Update blends from those originals rather than from current
 * values, so changes never build up. The field named enabled hides the component's own flag:
 * clearing it leaves the images at their last values while Update keeps running.
 */
using System.Collections.Generic;
using Brimedor;
using Brimedor.UI;
using UnityEngine;

public class MegaImageGroup : MonoBehaviour
{
    public MegaImage[] MegaImages;
    [Range(0, 1)]
    public float TintColorBlend;
    public float Overbright;
    [Range(0, 1)]
    public float OverbrightBlend;
    public float Decolor;
    [Range(0, 1)]
    public float DecolorBlend;
    public new bool enabled = true;

    [Header("TintColor")]
    public bool UseTintColorRGB = true;
    public bool UseTintColorAlpha = true;
    public Color TintColor = new Color(1, 1, 1, 1);
    [Header("Overbright")]
    public bool UseOverbright = true;
    [Header("Decolor")]
    public bool UseDecolor = true;

    /// <summary>
    /// Filled once in Setup, with one entry per image at the same index.
    /// </summary>
    private List<Scoreboard.MegaImageValues> megaImageOriginalValues = new List<Scoreboard.MegaImageValues>();

    void Start()
    {
        this.Setup();
    }

    private void Setup()
    {
        for (int i = 0; i < this.MegaImages.Length; i++)
        {
            this.megaImageOriginalValues.Add(new Scoreboard.MegaImageValues());
            this.megaImageOriginalValues[i].TintColor = this.MegaImages[i].color;
            this.megaImageOriginalValues[i].OverbrightValue = this.MegaImages[i].Overbright;
            this.megaImageOriginalValues[i].DeColorValue = this.MegaImages[i].DeColor;
        }
    }

    void Update()
    {
        if (this.enabled)
        {
            for (int i = 0; i < this.MegaImages.Length; i++)
            {
                if (this.UseTintColorRGB || this.UseTintColorAlpha)
                {
                    // RGB and alpha are each taken from TintColor or the original, then the
                    // original is lerped toward that mix; for example, blend 0.5 from white toward
                    // a red tint (1,0,0) gives (1,0.5,0.5).
                    Color newColor = this.UseTintColorRGB ? this.TintColor : this.megaImageOriginalValues[i].TintColor;
                    newColor = new Color(newColor.r, newColor.g, newColor.b, (this.UseTintColorAlpha) ? this.TintColor.a : this.megaImageOriginalValues[i].TintColor.a);
                    this.MegaImages[i].color = Color.Lerp(this.megaImageOriginalValues[i].TintColor, newColor, this.TintColorBlend);
                }
                if (this.UseOverbright)
                {
                    // Overbright and decolour add value times blend to the stored original, so a
                    // blend of 0 restores the original.
                    this.MegaImages[i].Overbright = this.megaImageOriginalValues[i].OverbrightValue + this.Overbright * this.OverbrightBlend;
                }
                if (this.UseDecolor)
                {
                    this.MegaImages[i].DeColor = this.megaImageOriginalValues[i].DeColorValue + this.Decolor * this.DecolorBlend;
                }
            }
        }
    }
}
