/*
 * Runs a unit's death presentation when OnDie is called. It first hides the listed renderers. It
 * then picks the unit's death rule and applies that rule's colour effects, clip and timed visual
 * effects. Finally it starts a delayed fade of the root object and plays the death sound. The fade
 * delay can be extended by the clip length. Effects and the fade run as pausable coroutines
 * started from OnDie.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TrollsModel.Rules;
using UnityEngine;
using Brimedor;

public class DeathAnimation : PausableCoroutineBehaviour
{
    [SerializeField]
    private UnitSettings unitSettings;
    public UnitSettings UnitSettings
    {
        get { return unitSettings; }
        set { unitSettings = value; }
    }
    
    public List<Renderer> HideRenderers;
    public GameObject RootObject;

    private const float SquashLifeTime = 5f;
    private const float LightningLifeTime = 2f;
    public float Speed = 1;

    /// <summary>
    /// Fade target, in order of preference: the assigned RootObject, then the parent object, then
    /// this object.
    /// </summary>
    private GameObject GetRootObject()
    {
        if (RootObject)
        {
            return RootObject;
        }
        if (Transform.parent)
        {
            return Transform.parent.gameObject;
        }
        return Transform.gameObject;
    }

    /// <summary>
    /// Spawns one death effect by its visual name at the unit's attachment point. Each missing
    /// piece (rule, visual name, registered effect, unit, settings) ends the call without spawning.
    /// Only an effect name missing from EffectRegistry returns without a warning.
    /// </summary>
    private static void CreateVisualEffect(Unit unit, DeathFxVisualRule visualRule)
    {
        if (visualRule == null)
        {
            Log.WarnNullRef("DeathAnimation", "visualRule");
            return;
        }
        var alteredName = visualRule.Visual;
        if (alteredName == null)
        {
            Log.WarnNullRef("DeathAnimation", "'" + visualRule + "'.Visual");
            return;
        }
        var scorch = EffectRegistry.FindByName(alteredName);
        if (scorch == null)
        {
            return;
        }
        if (unit == null)
        {
            Log.WarnNullRef("DeathAnimation", "unit");
            return;
        }
        var attachmentPoint = unit.GetAttachmentPoint(visualRule.AttachmentPoint);
        // A missing attachment point falls back to the unit's own transform.
        if(attachmentPoint == null) {
            attachmentPoint = unit.Transform;
        }
        var unitSettings = unit.Settings;
        if (unitSettings == null)
        {
            Log.WarnNullRef("DeathAnimation", "'" + unit + "'.Settings");
            return;
        }
        PoolService.GetVisualEffect(scorch, parent: null, position: attachmentPoint.position, sortingOffset: unitSettings.SortingOffset);
    }

    public void OnDie(DeathArgs args)
    {
        for (var i = 0; i < HideRenderers.Count; i++)
        {
            HideRenderers[i].enabled = false;
        }
        
        var fullAnimationLength = 0f;
        
        var unit = args.Unit;

        var unitRule = unitSettings.UnitRule;
        
        UnitDeathRule deathRule = null;
        // A unit's OverrideDeath replaces the death from the args unless it is Death.None.
        var death = unit.OverrideDeath == Death.None ? args.Death : unit.OverrideDeath;
        var unitDeathRules = unitRule.Deaths;
        if (unitDeathRules == null)
        {
            Log.ErrorNullRef("DeathAnimation", " Deaths in UnitRule: " + unitRule.Name);
        }
        else
        {
            // A rule matching the death wins and stops the search; a Regular rule found earlier is
            // kept only as the fallback. With rules [Regular, X] and death X, Regular is picked
            // first and then replaced by X. With death Y and no Y rule, Regular stays. With
            // neither, deathRule stays null.
            for (var i = 0; i < unitDeathRules.Count; i++)
            {
                var unitDeath = unitDeathRules[i];
                if (unitDeath.Death == death)
                {
                    // Death-specific rule has highest priority and overrides the default rule.
                    deathRule = unitDeath;
                    break;
                }
                if (unitDeath.Death == Death.Regular)
                {
                    // Default death rule is used if no other rule was found.
                    deathRule = unitDeath;
                }
            }
        }

        var delay = 0f;
        var fade = 0f;

        if (deathRule != null)
        {
            delay = deathRule.FadeDelay;
            fade = deathRule.FadeDuration;

            SetColor(args, deathRule);

            var clips = UnitSettings.PausableAnimation.NamedClips;
            PausableAnimation.NamedClip clip = null;
            if (deathRule != null && !string.IsNullOrEmpty(deathRule.Animation))
            {
                clip = clips.Find(c => c.Name == deathRule.Animation);
                if (clip == null)
                {
                    Log.ErrorNullRef("DeathAnimation", "Failed to find death clip '" + deathRule.Animation + "' in " + unitRule.Name);
                }
            }

            if (clip != null)
            {
                if (clip.Clip == null)
                {
                    Log.ErrorNullRef("Unit", " death clip named " + clip.Name);
                }
                else
                {
                    UnitSettings.PlayForever(clip.Clip);
                    fullAnimationLength = clip.Clip.length;
                    // With FadeDelay 1 and a 2 s clip, the fade waits 3 s when FadeWaitForClip is
                    // set and 1 s otherwise.
                    if (deathRule.FadeWaitForClip)
                    {
                        delay += fullAnimationLength;
                    }
                }
            }
            else
            {
                // With no usable clip, the unit's current animation is paused instead of
                // continuing.
                UnitSettings.PauseAnimation();
            }

            if(deathRule.Fx != null) {
                StartPausableCoroutine(PlayDeathEffects(unit, deathRule.Fx));
            }
        }

        // The fade is started even without a death rule; delay and fade are then both 0.
        StartPausableCoroutine(DelayedFadeOut(delay, fade));
        UnitSettings.PlayDeathSound();
    }

    /// <summary>
    /// Effects are sorted by Delay and share one running clock, so each Delay is measured from when
    /// this coroutine starts. With delays 0.5 and 0.2, the 0.2 effect spawns first and the other
    /// about 0.3 s later. A Delay of 0 spawns before the first frame yield.
    /// </summary>
    private IEnumerator PlayDeathEffects(Unit targetUnit, DeathFxVisualRule[] fx) {
        var effects = fx.OrderBy<DeathFxVisualRule, float>(f => f.Delay);

        float time = 0;
        foreach (var effect in effects) {
            while(time < effect.Delay) {
                yield return null;
                time += Time.deltaTime;
            }

            CreateVisualEffect(targetUnit, effect);
        }
    }
    
    private void SetColor(DeathArgs args, UnitDeathRule deathRule)
    {
        var colors = deathRule.Color;
        // A colour tint is applied only when exactly four components (r, g, b, a) are given.
        if (colors != null && colors.Length == 4)
        {
            unitSettings.MaterialEffect.SetColor(new Color(colors[0], colors[1], colors[2], colors[3]));
        }
        var decolor = deathRule.Decolor;
        // Decolor and Overbright are applied only when positive, so 0 leaves the material effect
        // unchanged.
        if (decolor > 0)
        {
            unitSettings.MaterialEffect.SetDecolor(decolor);
        }
        var overbright = deathRule.Overbright;
        if (overbright > 0)
        {
            unitSettings.MaterialEffect.SetOverbright(overbright);
        }
    }

    private IEnumerator DelayedClip(AnimationClip clip, float seconds)
    {
        yield return WaitForSeconds(seconds);
        UnitSettings.PlayForever(clip);
    }

    private IEnumerator DelayedFadeOut(float seconds, float duration)
    {
        if (seconds > 0)
        {
            yield return WaitForSeconds(seconds);
        }
        // FadeInOut is added to the root object, not to this component's object, so the whole unit
        // fades; a zero delay adds it at once.
        var fade = GetRootObject().AddComponent<FadeInOut>();
        fade.FadingLength = duration;
    }
}
