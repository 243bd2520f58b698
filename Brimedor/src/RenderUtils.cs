/*
 * Static helpers that apply one render setting to every renderer under a game object, or to each
 * item of a list. The settings are enabling, the decolor and overbright shader floats, color, and
 * alpha on materials, alpha objects, canvas groups and camera backgrounds. Null inputs and null
 * items are logged under the render tag and skipped rather than thrown on. The object-based
 * methods write through Renderer.material, which in Unity gives each renderer its own material
 * instance, so materials shared with other objects are left alone.
 */
using System.Collections.Generic;
using UnityEngine;

public static class RenderUtils
{
    #region Constants

    /// <summary>
    /// Shader property names passed to Material.SetFloat; a material's shader must declare the name
    /// for the call to have any visible effect.
    /// </summary>
    public const string BlinkProp = "_Blink";
    public const string OverbrightProp = "_Overbright";
    public const string DeColorProp = "_Decolor";
    public const string ColorProp = "_Color";

    #endregion Constants

    #region Methods

    /// <summary>
    /// GetComponentsInChildren without arguments covers the object itself and its active
    /// descendants only, so renderers under inactive children keep their state.
    /// </summary>
    public static void ToggleRenderers(GameObject gameObject, bool status)
    {
        // A null object is logged and nothing changes.
        if (gameObject == null)
        {
            Log.ErrorNullRef(LogTag.Render, "gameobject in SetOverbright", null);
            return;
        }

        Renderer[] renderers = gameObject.GetComponentsInChildren<Renderer>();
        if (renderers == null)
        {
            Log.ErrorNullRef(LogTag.Render, "renders on " + gameObject, gameObject);
            return;
        }

        for (int i = 0; i < renderers.Length; ++i)
        {
            Renderer renderer = renderers[i];
            // A null entry is logged and the loop moves on to the next renderer.
            if (renderer == null)
            {
                Log.ErrorNullRef(LogTag.Render, "renders[" + i + "] on " + gameObject, gameObject);
                continue;
            }
            renderer.enabled = status;
        }
    }

    /// <summary>
    /// Writes the decolor value into the first material of each renderer under the object.
    /// </summary>
    public static void SetDecolor(GameObject gameObject, float decolor)
    {
        if (gameObject == null)
        {
            Log.ErrorNullRef(LogTag.Render, "gameobject in SetOverbright", null);
            return;
        }

        Renderer[] renderers = gameObject.GetComponentsInChildren<Renderer>();
        if (renderers == null)
        {
            Log.ErrorNullRef(LogTag.Render, "renders on " + gameObject, gameObject);
            return;
        }

        for (int i = 0; i < renderers.Length; ++i)
        {
            Renderer rend = renderers[i];
            if (rend == null)
            {
                Log.ErrorNullRef(LogTag.Render, "renders[" + i + "] on " + gameObject, gameObject);
                continue;
            }

            // Renderers with no material slots are passed over.
            if (rend.materials.Length > 0)
            {
                Material material = rend.material;
                // A null first material is logged and that renderer is skipped while the loop
                // carries on.
                if (material == null)
                {
                    Log.ErrorNullRef(LogTag.Render, "renders[" + i + "].material", rend);
                    continue;
                }

                material.SetFloat(RenderUtils.DeColorProp, decolor);
            }
        }
    }

    /// <summary>
    /// Same walk as SetDecolor, writing the overbright float instead.
    /// </summary>
    public static void SetOverbright(GameObject gameObject, float overbright)
    {
        if (gameObject == null)
        {
            Log.ErrorNullRef(LogTag.Render, "gameobject in SetOverbright", null);
            return;
        }

        Renderer[] renderers = gameObject.GetComponentsInChildren<Renderer>();
        if (renderers == null)
        {
            Log.ErrorNullRef(LogTag.Render, "renders on " + gameObject, gameObject);
            return;
        }

        for (int i = 0; i < renderers.Length; ++i)
        {
            Renderer rend = renderers[i];
            if (rend == null)
            {
                Log.ErrorNullRef(LogTag.Render, "renders[" + i + "] on " + gameObject, gameObject);
                continue;
            }

            if (rend.materials.Length > 0)
            {
                Material material = rend.material;
                if (material == null)
                {
                    Log.ErrorNullRef(LogTag.Render, "renders[" + i + "].material", rend);
                    continue;
                }

                material.SetFloat(RenderUtils.OverbrightProp, overbright);
            }
        }
    }

    /// <summary>
    /// Same walk again, replacing the first material's color outright, alpha included.
    /// </summary>
    public static void SetColor(GameObject gameObject, Color color)
    {
        if (gameObject == null)
        {
            Log.ErrorNullRef(LogTag.Render, "gameobject", null);
            return;
        }

        Renderer[] renderers = gameObject.GetComponentsInChildren<Renderer>();
        if (renderers == null)
        {
            Log.ErrorNullRef(LogTag.Render, "renders on " + gameObject, gameObject);
            return;
        }

        for (int i = 0; i < renderers.Length; ++i)
        {
            Renderer rend = renderers[i];
            if (rend == null)
            {
                Log.ErrorNullRef(LogTag.Render, "renders[" + i + "] on " + gameObject, gameObject);
                continue;
            }

            if (rend.materials.Length > 0)
            {
                Material material = rend.material;
                if (material == null)
                {
                    Log.ErrorNullRef(LogTag.Render, "renders[" + i + "].material", rend);
                    continue;
                }

                material.color = color;
            }
        }
    }

    /// <summary>
    ///     Sets alpha for the given collection of renderers.
    /// </summary>
    public static void SetAlpha(List<Renderer> renders, float alpha)
    {
        if (renders == null)
        {
            Log.ErrorNullRef(LogTag.Render, "renders", null);
            return;
        }

        // Each item goes through the single-renderer overload, which logs and skips null entries
        // itself.
        for (int i = 0; i < renders.Count; ++i)
        {
            Renderer rend = renders[i];
            SetAlpha(rend, alpha);
        }
    }

    /// <summary>
    ///     Sets alpha for the individual renderer.
    /// </summary>
    public static void SetAlpha(Renderer rend, float alpha)
    {
        // A null renderer is logged and ignored, which is how the list overload handles its null
        // items.
        if (rend == null)
        {
            Log.ErrorNullRef(LogTag.Render, "render", null);
            return;
        }

        if (rend.materials.Length > 0)
        {
            Material material = rend.material;
            // A missing first material is logged and the renderer is left as it is.
            if (material == null)
            {
                Log.ErrorNullRef(LogTag.Render, "render.material", rend);
                return;
            }

            // Only alpha is replaced and red, green and blue are kept; for example, (1, 0.5, 0, 1)
            // with alpha 0.3 becomes (1, 0.5, 0, 0.3).
            Color col = material.color;
            material.color = new Color(col.r, col.g, col.b, alpha);
        }
    }

    /// <summary>
    /// Assigns the value to each item's Alpha property and logs null items.
    /// </summary>
    public static void SetAlpha(List<IAlpha> renders, float alpha)
    {
        for (int i = 0; i < renders.Count; ++i)
        {
            IAlpha rend = renders[i];
            if (rend == null)
            {
                Log.ErrorNullRef(LogTag.Render, "renders[" + i + "] in SetAlpha " + alpha, null);
                continue;
            }

            rend.Alpha = alpha;
        }
    }

    /// <summary>
    /// Canvas group alpha scales the opacity of all UI under that group.
    /// </summary>
    public static void SetAlpha(List<CanvasGroup> canvasGroups, float alpha)
    {
        for (int i = 0; i < canvasGroups.Count; ++i)
        {
            CanvasGroup rend = canvasGroups[i];
            if (rend == null)
            {
                Log.ErrorNullRef(LogTag.Render, "canvasGroup[" + i + "] in SetAlpha " + alpha, null);
                continue;
            }

            rend.alpha = alpha;
        }
    }

    /// <summary>
    /// Only the alpha of each camera's background color changes; its RGB is kept.
    /// </summary>
    public static void SetAlpha(List<Camera> cameras, float alpha)
    {
        if (cameras == null)
        {
            Log.ErrorNullRef(LogTag.Render, "cameras", null);
            return;
        }

        for (int i = 0; i < cameras.Count; ++i)
        {
            Camera cam = cameras[i];
            if (cam == null)
            {
                Log.ErrorNullRef(LogTag.Render, "cameras[" + i + "]", null);
                continue;
            }

            Color color = cam.backgroundColor;
            cam.backgroundColor = new Color(color.r, color.g, color.b, alpha);
        }
    }

    #endregion Methods
}
