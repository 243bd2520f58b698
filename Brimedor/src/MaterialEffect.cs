/*
 * Every setter stores its value and calls Apply, which rewrites each material from the full stored
 * state: the tint with alpha multiplied in, the decolor amount and a summed brightness. Materials
 * is built lazily on the first Apply. Update only re-applies while a hit flash is counting down.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tints, greys, brightens and fades every material of a unit together. A hit flashes the unit
/// bright for a moment and being selected brightens it until deselected. Detached materials (a
/// part that fell off) are left alone from then on.
/// </summary>
public class MaterialEffect : BehaviourExt, IAlpha
{
    private const float HitFlash = 1f;
    private const float HitFlashDuration = 0.15f;
    private const float SelectedOverbright = 0.3f;

    private readonly List<Material> detached = new List<Material>();

    /// <summary>
    /// Null until first used, then cached, so renderers added later are not picked up.
    /// </summary>
    private List<Material> materials;

    private Color color = Color.white;
    private float decolor;
    private float overbright;
    private float alpha = 1f;
    private bool selected;
    private float hitFlashLeft;

    public float Alpha
    {
        get { return alpha; }
        set { SetAlpha(value); }
    }

    private List<Material> Materials
    {
        get
        {
            if (materials == null)
            {
                materials = new List<Material>();
                var renderers = GetComponentsInChildren<Renderer>();
                for (var i = 0; i < renderers.Length; i++)
                {
                    // Renderer.material gives this renderer its own material instance, so changes
                    // don't reach other objects sharing the asset.
                    var material = renderers[i].material;
                    if (material != null && !detached.Contains(material))
                    {
                        materials.Add(material);
                    }
                }
            }
            return materials;
        }
    }

    public void ResetValues()
    {
        selected = false;
        hitFlashLeft = 0f;
        SetValues(Color.white, 0f, 1f);
    }

    public void SetValues(Color color, float decolor, float alpha)
    {
        this.color = color;
        this.decolor = decolor;
        this.alpha = alpha;
        // This clears any SetOverbright value, but not the selection or the hit flash.
        overbright = 0f;
        Apply();
    }

    public void SetColor(Color color)
    {
        this.color = color;
        Apply();
    }

    public void SetDecolor(float decolor)
    {
        this.decolor = decolor;
        Apply();
    }

    public void SetOverbright(float overbright)
    {
        this.overbright = overbright;
        Apply();
    }

    public void SetAlpha(float alpha)
    {
        this.alpha = alpha;
        Apply();
    }

    public void DetachMaterial(Material material)
    {
        // Recorded even before materials is built, so the first build skips it.
        detached.Add(material);
        if (materials != null)
        {
            materials.Remove(material);
        }
    }

    public void OnSelected(bool selected)
    {
        this.selected = selected;
        Apply();
    }

    public void OnHit(HitArgs hitArgs)
    {
        // A new hit restarts the flash rather than lengthening it.
        hitFlashLeft = HitFlashDuration;
        Apply();
    }

    private void Update()
    {
        if (hitFlashLeft <= 0f)
        {
            return;
        }
        hitFlashLeft -= Time.deltaTime;
        // On the frame hitFlashLeft drops to 0 or below, this Apply removes the flash, and then
        // Update stops re-applying.
        Apply();
    }

    private void Apply()
    {
        // For example, overbright 0, selected and mid-flash gives 0 + 0.3 + 1 = 1.3, which drops
        // to 0.3 once the flash ends.
        var bright = overbright + (selected ? SelectedOverbright : 0f) + (hitFlashLeft > 0f ? HitFlash : 0f);
        var list = Materials;
        for (var i = 0; i < list.Count; i++)
        {
            var material = list[i];
            if (material == null)
            {
                continue;
            }
            // For example, a tint alpha of 0.5 with alpha 0.5 gives 0.25.
            material.color = new Color(color.r, color.g, color.b, color.a * alpha);
            material.SetFloat(RenderUtils.DeColorProp, decolor);
            material.SetFloat(RenderUtils.OverbrightProp, bright);
        }
    }
}
