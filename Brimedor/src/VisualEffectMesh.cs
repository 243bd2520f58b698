/*
 * Fades the colours of a hierarchy's renderers through a gradient. The first half of the gradient
 * plays during fade-in, its midpoint is held while idle, and the second half plays during
 * fade-out, after which IsAlive turns false. Awake collects the per-renderer material instances
 * that have the colour property, plus all sprite renderers, and Start calls Initialize to begin
 * the fade-in. Stop switches to fade-out from any state; with useLifetime, the idle state calls it
 * once the lifetime has run out.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class VisualEffectMesh : PausableBehaviour
{
    private enum FadeState
    {
        FadeIn,
        Idle,
        FadeOut,
        Finished
    }

    public bool IsAlive { get; private set; }

    [SerializeField]
    private float fadeInTime;
    [SerializeField]
    private float fadeOutTime;
    [SerializeField]
    private float lifetime;
    [SerializeField]
    private bool useLifetime;
    [SerializeField]
    private Gradient fadeInOut;
    [SerializeField]
    private string colorProperty = "_Color";

    /// <summary>
    /// Material instances taken from renderer.material, so recolouring them leaves the shared
    /// assets untouched.
    /// </summary>
    private List<Material> materials;
    private List<SpriteRenderer> sprites;
    private bool hasLifetime;
    private FadeState fadeState;
    private float stateTimeLeft;
    private float totalStateTime;

    private void Start()
    {
        Initialize();
    }

    public void Initialize()
    {
        IsAlive = true;
        SetFadeAmount(0);
        fadeState = FadeState.FadeIn;
        SetStateTimeLeft(fadeInTime);
    }

    private void SetStateTimeLeft(float totalTime)
    {
        totalStateTime = totalTime;
        stateTimeLeft = totalTime;
    }

    /// <summary>
    /// delta is the gradient position from 0 to 1; materials receive the colour through
    /// colorProperty, sprites through their color.
    /// </summary>
    private void SetFadeAmount(float delta)
    {
        var color = fadeInOut.Evaluate(delta);
        if (materials != null)
        {
            for (var i = 0; i < materials.Count; i++)
            {
                materials[i].SetColor(colorProperty, color);
            }
        }
        if (sprites != null)
        {
            for (var i = 0; i < sprites.Count; i++)
            {
                var sprite = sprites[i];
                sprite.color = color;
            }
        }
    }

    public void Awake()
    {
        FindMaterials();
        FindSprites();
    }

    private void FindSprites()
    {
        sprites = GetComponentsInChildren<SpriteRenderer>().ToList();
    }

    private void FindMaterials()
    {
        materials = new List<Material>();
        var renderers = GetComponentsInChildren<Renderer>();
        for (var i = 0; i < renderers.Length; i++)
        {
            var renderer = renderers[i];
            if (!renderer)
            {
                Log.ErrorNullRef("VisualEffect", "renderers[" + i + "]", this);
                continue;
            }
            // Sprites are coloured directly through SpriteRenderer.color.
            if (renderer is SpriteRenderer)
            {
                continue;
            }
            // The property is checked on sharedMaterial, so renderers without it are skipped
            // before renderer.material is read.
            var sharedMaterial = renderer.sharedMaterial;
            if (!sharedMaterial)
            {
                continue;
            }
            if (!sharedMaterial.HasProperty(colorProperty))
            {
                Log.Error("VisualEffect", "Material for " + renderer.name + " doesn't have property: " + colorProperty, this);
                continue;
            }
            var material = renderer.material;
            if (!material)
            {
                Log.ErrorNullRef("VisualEffect", "material", renderer);
                continue;
            }
            materials.Add(material);
        }
    }

    protected override void PausableUpdate()
    {
        if (!IsAlive)
        {
            return;
        }
        // The timer counts down in every state; in Idle without useLifetime it is never acted on.
        stateTimeLeft -= Time.deltaTime;
        switch (fadeState)
        {
            case FadeState.FadeIn:
                if (stateTimeLeft <= 0)
                {
                    SetFadeAmount(0.5f);
                    SetStateTimeLeft(lifetime);
                    fadeState = FadeState.Idle;
                }
                else
                {
                    // Example: fadeInTime 2 with 1.5 s left gives (1 - 0.75) * 0.5 = 0.125.
                    SetFadeAmount((1 - stateTimeLeft / totalStateTime) * 0.5f);
                }
                break;
            case FadeState.Idle:
                if (useLifetime && stateTimeLeft <= 0)
                {
                    Stop();
                }
                break;
            case FadeState.FadeOut:
                if (stateTimeLeft <= 0)
                {
                    SetFadeAmount(1);
                    IsAlive = false;
                }
                else
                {
                    // Example: fadeOutTime 1 with 0.25 s left gives (2 - 0.25) * 0.5 = 0.875.
                    // Fade-out always starts from 0.5, whatever the current fade.
                    SetFadeAmount((2 - stateTimeLeft / totalStateTime) * .5f);
                }
                break;
        }
    }

    public void Stop()
    {
        // Resets the timer to fadeOutTime even when the mesh is already fading out.
        fadeState = FadeState.FadeOut;
        SetStateTimeLeft(fadeOutTime);
    }
}
