/*
 * Sets up how one unit looks and sounds from its UnitRule. Assigning a rule gives each renderer a
 * shared material chosen by its tag, applies the first texture's offset and scale, and refreshes
 * animations. Other members pass selection, hits, death, alpha, decolor and animation calls on to
 * MaterialEffect, PausableAnimation, DeathAnimation and the shadow. They also play the rule's
 * sounds and set sorting layer and order across the renderer list. Put clears the rule and
 * restores effect values, layer and sort order, so the object can be reused.
 */
using System;
using System.Collections.Generic;
using Brimedor;
using TrollsModel.Rules;
using UnityEngine;

public interface IAlpha
{
    float Alpha { get; set; }
}

public class UnitSettings : BehaviourExt, IAlpha
{
    const string Helmet = "Helmet";
    const string Head = "Head";
    const string ShadowTag = "Shadow";
    const string Body = "Body";
    const string BodyBack = "BodyBack";
    const string BodyFront = "BodyFront";
    const string BodyLower = "BodyLower";
    const string BodyHigher = "BodyHigher";
    const string LeftHandFingers = "LeftHandFingers";
    const string Leftitem = "LeftItem";
    const string Rightitem = "RightItem";
    const string Rightitem2 = "RightItem2";
    const string Backitem = "BackItem";
    const string FrontItem = "FrontItem";

    /// <summary>
    /// Changed only through the UnitRule property, whose setter loads materials and animations for
    /// a non-null rule.
    /// </summary>
    [NonSerialized] UnitRule unitRule;

    [SerializeField, RequiredField]
    MaterialEffect materialEffect;

    [SerializeField, RequiredField]
    PausableAnimation pausableAnimation;

    [SerializeField, RequiredField]
    DeathAnimation deathAnimation;

    [SerializeField]
    List<Renderer> renderers;

    int sortingOffset;

    [SerializeField]
    EntityShadow shadow;

    /// <summary>
    /// Lazily read from the shadow's local position while it is still zero; see
    /// UpdateShadowPosition.
    /// </summary>
    Vector2 shadowOffset;

    [SerializeField]
    Transform healthbarPoint;

    [SerializeField]
    Transform damageNumberPoint;

    [SerializeField]
    Transform projectilePoint;

    [SerializeField]
    Transform overheadIconPoint;

    [SerializeField]
    Transform groundPoint;

    [SerializeField]
    Transform chestPoint;

    [SerializeField]
    Transform headPoint;

    [SerializeField]
    Transform backPoint;

    /// <summary>
    /// Per-renderer material instance whose texture offset and scale follow the rule's first
    /// texture. It is cleared whenever a rule brings textures, so it is looked up again for the new
    /// rule.
    /// </summary>
    Material offsetMaterial;

    [SerializeField]
    List<Visual> visuals;

    int cachedLayer;

    /// <summary>
    /// Maps each renderer to the layer and order that ResetSortOrder restores. While this is null,
    /// ResetSortOrder does nothing.
    /// </summary>
    Dictionary<Renderer, SortingLayerOrder> cachedSortOrder;

    public UnitRule UnitRule
    {
        get { return unitRule; }
        set
        {
            // Reassigning the same rule returns early, so materials are not rebuilt. A null rule
            // is stored without touching visuals; Put relies on this to detach the rule.
            if (value == UnitRule) return;
            unitRule = value;
            if (value == null) return;

            UpdateMaterials(value);
            UpdateAnimations();
        }
    }

    void UpdateAnimations()
    {
        // The unitRule dereference is safe here because the setter only calls this after checking
        // that the value is non-null.
        var animationRule = unitRule.Animations;
        if (pausableAnimation == null || animationRule == null) return;

        PausableAnimation.UpdateAnimations(animationRule);
    }

    public MaterialEffect MaterialEffect
    {
        get { return materialEffect; }
        set { materialEffect = value; }
    }

    public PausableAnimation PausableAnimation
    {
        get { return pausableAnimation; }
        set { pausableAnimation = value; }
    }

    public void PlaySpawnAnimation() { PlayAnimation(pausableAnimation.SpawnClip); }

    public DeathAnimation DeathAnimation
    {
        get { return deathAnimation; }
        set { deathAnimation = value; }
    }

    public List<Renderer> Renderers
    {
        get { return renderers; }
        set { renderers = value; }
    }

    public int SortingOffset
    {
        get { return sortingOffset; }
        set
        {
            sortingOffset = value;
            // Every change reapplies the Default layer with base order 0, which drops any other
            // layer set earlier through UpdateSortOrder.
            UpdateSortOrder(SortingLayer.NameToID("Default"), 0);
        }
    }

    public EntityShadow Shadow
    {
        get { return shadow; }
        set { shadow = value; }
    }

    /// <summary>
    /// When non-zero, this overrides the offset read from the shadow on every UpdateShadowPosition
    /// call.
    /// </summary>
    [SerializeField]
    Vector2 expectedShadowOffset = new Vector2();

    public Transform HealthbarPoint
    {
        get { return healthbarPoint; }
        set { healthbarPoint = value; }
    }

    public Transform DamageNumberPoint
    {
        get { return damageNumberPoint; }
        set { damageNumberPoint = value; }
    }

    public Transform ProjectilePoint
    {
        get { return projectilePoint; }
        set { projectilePoint = value; }
    }

    public Transform OverheadIconPoint
    {
        get { return overheadIconPoint; }
        set { overheadIconPoint = value; }
    }

    public Transform GroundPoint
    {
        get { return groundPoint; }
        set { groundPoint = value; }
    }

    public Transform ChestPoint
    {
        get { return chestPoint; }
        set { chestPoint = value; }
    }

    public Transform HeadPoint
    {
        get { return headPoint; }
        set { headPoint = value; }
    }

    public Transform BackPoint
    {
        get { return backPoint; }
        set { backPoint = value; }
    }

    public List<Material> Materials
    {
        get
        {
            // Reading Renderer.material makes Unity give each renderer its own material instance,
            // so changes to these materials don't reach other units sharing the same material.
            // Null entries are logged and skipped, so the list can be shorter than Renderers.
            var result = new List<Material>(Renderers.Count + 1);
            for (var i = 0; i < Renderers.Count; i++)
            {
                var rend = Renderers[i];
                if (rend == null) 
                {
                    Log.WarnNullRef("Renderer", "Renderers[" + i + "] on " + this, this);
                    continue;
                }
                result.Add(rend.material);
            }
            return result;
        }
    }

    public List<Visual> Visuals
    {
        get { return visuals; }
        set { visuals = value; }
    }

    public void Put()
    {
        // Clearing the rule first means a later assignment of the same rule is not ignored by the
        // setter's equality check.
        UnitRule = null;
        if (MaterialEffect != null)
        {
            MaterialEffect.ResetValues();
        }
        ResetLayer();
        // Sort orders are restored from the cache and then overwritten by the Default-layer pass,
        // so the final state is Default with orders counting up from SortingOffset.
        ResetSortOrder();
        UpdateSortOrder(SortingLayer.NameToID("Default"), 0);
    }

    public void UpdateMaterials(UnitRule rule)
    {
        for (var i = 0; i < Renderers.Count; i++)
        {
            SetSharedMaterial(i, rule);
        }

        // Texture offsets apply only when the rule has at least one texture. Otherwise
        // offsetMaterial keeps the instance from the previous rule.
        if (rule.Textures != null && rule.Textures.Count > 0)
        {
            offsetMaterial = null;
            SetUnitTexture(rule.Textures[0]);
        }
    }

    void SetSharedMaterial(int index, UnitRule rule)
    {
        var rend = Renderers[index];
        if (rend == null)
        {
            Log.ErrorNullRef("Unit", "Renderers[" + index + "] on " + this, this);
            return;
        }
        var hide = rend.hideFlags;
        // hideFlags is set to DontSave only while the material is swapped, then restored to its
        // earlier value.
        rend.hideFlags = HideFlags.DontSave;
        var textName = FindTextureName(rule, rend);
        // A renderer whose tag has no texture name in the rule gets no material. It is both
        // disabled and deactivated, so parts the rule does not use are hidden.
        var material = string.IsNullOrEmpty(textName) ? null : MaterialCache.GetMaterial(rule, textName);
        rend.sharedMaterial = material;
        rend.gameObject.SetActive(material != null);
        rend.enabled = material != null;
        rend.hideFlags = hide;
    }

    string FindTextureName(UnitRule rule, Renderer rend)
    {
        if (rule.Renderers == null)
        {
            Log.ErrorNullRef("Unit", "Rule.Renderers for " + rule.Name, this);
            return null;
        }
        // The rule's renderer table is keyed by renderer tag, so each renderer's tag decides which
        // texture it draws.
        return rule.Renderers.TryGetValue(rend.tag);
    }

    Renderer FindRendererWithTag(string renderTag)
    {
        // Returns the first renderer in list order whose tag matches, or null when none does.
        for (var i = 0; i < Renderers.Count; i++)
        {
            var r = Renderers[i];
            if (r.CompareTag(renderTag))
            {
                return r;
            }
        }
        return null;
    }

    public void SetUnitTexture(UnitTexture texture)
    {
        if (texture == null) return;
        if (offsetMaterial == null)
        {
            // Only the first renderer carrying the texture's tag is used. Its material instance is
            // kept and reused until UpdateMaterials clears it.
            var mainRender = Renderers.FindFirstOrDefault(rend => rend.CompareTag(texture.Tag));
            if (mainRender != null)
            {
                offsetMaterial = mainRender.material;
            }
        }
        if (offsetMaterial != null)
        {
            // For example, XOffset 0.5, YOffset 0, XScale 0.5 and YScale 1 map u to 0.5 + 0.5u.
            // The renderer then samples only the right half of its texture.
            offsetMaterial.mainTextureOffset = new Vector2(texture.XOffset, texture.YOffset);
            offsetMaterial.mainTextureScale = new Vector2(texture.XScale, texture.YScale);
        }
    }



    public void ResetLayer()
    {
        // Applies cachedLayer through SetLayerRecursively, the same path UpdateLayer uses for a
        // new layer.
        GameObject.SetLayerRecursively(cachedLayer);
    }

    public void ResetSortOrder()
    {
        if (cachedSortOrder == null) return;
        foreach (var pair in cachedSortOrder)
        {
            pair.Value.UpdateSortOrder(pair.Key);
        }
    }

    public void UpdateLayer(int layer)
    {
        GameObject.SetLayerRecursively(layer);
    }

    public void UpdateSortOrder(int sortingLayerID, int sort)
    {
        for (var i = 0; i < Renderers.Count; i++)
        {
            var rend = Renderers[i];
            rend.sortingLayerID = sortingLayerID;
            // Orders count up in list order, so later renderers draw over earlier ones. With
            // SortingOffset 10, sort 0 and three renderers, the orders are 10, 11 and 12.
            rend.sortingOrder = SortingOffset + sort++;
        }
    }

    public void Select(bool selected)
    {
        if (MaterialEffect != null)
        {
            MaterialEffect.OnSelected(selected);
        }
    }

    public void OnHit(HitArgs hitArgs)
    {
        if (MaterialEffect != null)
        {
            MaterialEffect.OnHit(hitArgs);
        }
    }

    public void Die(DeathArgs deathArgs)
    {
        // The unit is detached before the death animation starts, so it no longer moves with its
        // former parent while dying.
        Transform.parent = null;

        if (DeathAnimation != null)
        {
            DeathAnimation.OnDie(deathArgs);
        }
        else
        {
            Log.ErrorNullRef("Unit", UnitRule.Name + ": No DeathAnimation.", this);
        }
    }

    public void PlaySpawnSound()
    {
        // Each missing step (no rule, no sounds, empty clip name) ends the call quietly instead of
        // playing anything.
        if (UnitRule == null) return;
        var sounds = UnitRule.Sounds;
        if (sounds == null) return;
        var spawn = sounds.Spawn;
        if (string.IsNullOrEmpty(spawn)) return;
        Singleton<Sound>.Instance.Play(spawn);
    }

    public void PlayDeathSound()
    {
        // Like the spawn sound, these skip a rule with no sounds.
        if (UnitRule == null || UnitRule.Sounds == null) return;
        if (!string.IsNullOrEmpty(UnitRule.Sounds.Death)) Singleton<Sound>.Instance.Play(UnitRule.Sounds.Death);
    }

    public void PlayCelebrateSound()
    {
        if (UnitRule == null || UnitRule.Sounds == null) return;
        if (!string.IsNullOrEmpty(UnitRule.Sounds.Celebrate)) Singleton<Sound>.Instance.Play(UnitRule.Sounds.Celebrate);
    }


    public void PlaySelectSound()
    {
        if (UnitRule == null || UnitRule.Sounds == null) return;
        if (!string.IsNullOrEmpty(UnitRule.Sounds.Select)) Singleton<Sound>.Instance.Play(UnitRule.Sounds.Select);
    }


    public void PlayIdleAnimation(float normalizedTime = 0)
    {
        if (PausableAnimation != null)
        {
            var clip = PausableAnimation.Idle;
            // Passes true in the same argument slot as PlayForever, while PlayAnimation passes
            // false there.
            PausableAnimation.Play(clip, 1, true, normalizedTime);
        }
    }

    public void PlayForever(AnimationClip clip)
    {
        PausableAnimation.Play(clip, 1, true);
    }

    public PausableAnimation.Action Step(AnimationClip clip)
    {
        return PausableAnimation.Step(clip);
    }

    public void PauseAnimation()
    {
        PausableAnimation.Pause();
    }

    public void PlayAnimation(string clip, float normalizedTime = 0)
    {
        PausableAnimation.Play(clip, 1, false, normalizedTime);
    }

    public void PlayAnimation(AnimationClip clip, float normalizedTime = 0)
    {
        PausableAnimation.Play(clip, 1, false, normalizedTime);
    }

    public bool IsAnimationPlaying(AnimationClip clip)
    {
        return PausableAnimation.IsPlaying(clip);
    }

    public void SetIdleTime(float idleTime)
    {
        // Negative values leave the idle clip's time unchanged.
        if (idleTime >= 0)
        {
            var action = PausableAnimation.FindAction(pausableAnimation.Idle);
            action.State.normalizedTime = idleTime;
        }
    }

    public float GetIdleTime()
    {
        var action = PausableAnimation.FindAction(pausableAnimation.Idle);
        return action.State.normalizedTime;
    }

    public void SetDeColor(float amount)
    {
        if (MaterialEffect != null)
        {
            MaterialEffect.SetDecolor(amount);
        }
    }

    public void Celebrate(float normalizedTime)
    {
        // The celebrate clip starts before its sound is requested.
        PlayAnimation(PausableAnimation.CelebrateClip, normalizedTime);
        PlayCelebrateSound();
    }

    public void UpdateShadowPosition(Vector2 groundPosition)
    {
        // A zero offset is treated as not yet read. If the shadow's local position is itself zero,
        // it is read again on every call. For example, a local position of (0.1, -0.2) and ground
        // (3, 4) put the shadow at (3.1, 3.8).
        if (shadowOffset == Vector2.zero)
        {
            shadowOffset = new Vector2(Shadow.LocalPosition.x, Shadow.LocalPosition.y);
        }
        if (expectedShadowOffset != Vector2.zero)
        {
            shadowOffset = expectedShadowOffset;
        }
        Shadow.UpdatePosition(groundPosition + shadowOffset);
    }

    public void SetAlpha(float alpha)
    {
        if (MaterialEffect != null)
        {
            // The shadow's alpha changes only when a MaterialEffect exists. The Alpha property
            // instead always sets the shadow.
            MaterialEffect.SetAlpha(alpha);
            Shadow.Alpha = alpha;
        }
    }

    public void UpdateShadowSortOrder(int sortingLayerID, int sortOrder)
    {
        Shadow.UpdateSortOrder(sortingLayerID, sortOrder);
    }

    public float Alpha
    {
        // Reads MaterialEffect with no null check, unlike the setter path in UpdateAlpha.
        get { return MaterialEffect.Alpha; }
        set
        {
            UpdateAlpha(value);
        }
    }

    public bool Preview
    {
        set
        {
            if (PausableAnimation != null)
            {
                PausableAnimation.Preview = value;
            }
        }
    }

    void UpdateAlpha(float value) 
    {
        if (MaterialEffect != null)
        {
            MaterialEffect.Alpha = value;
        }
        Shadow.Alpha = value;
    }

    public PausableAnimation.Action PlayPreviewAnimation(int index = 0, float speed = 1, bool forever = false, float normalizedTime = 0)
    {
        return PausableAnimation.PlayPreviewAnimation(index, speed, forever, normalizedTime);
    }

    /// <summary>
    /// Holds one renderer's sorting layer and order. Only the ID and the order are written back;
    /// the name is never applied.
    /// </summary>
    class SortingLayerOrder
    {
        public string SortingLayerName { get; set; }
        public int SortingLayerID { get; set; }
        public int SortOrder { get; set; }

        public void UpdateSortOrder(Renderer key)
        {
            key.sortingLayerID = SortingLayerID;
            key.sortingOrder = SortOrder;
        }
    }
}
