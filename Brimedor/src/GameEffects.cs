/*
 * Turns effect rules into gameplay actions. ApplyEffects can first resolve a shared target, then
 * runs each enabled rule through ApplyEffect. ApplyEffect rolls the rule's chance, applies the
 * rule's own targeting and hands the result to DoApplyEffect. A rule with a duration is registered
 * with DurationEffects; otherwise its parts run: fx, attacks, heals, buffs, spawns, knockbacks,
 * global changes and changes to the source unit. Parts with a positive Delay are queued on
 * DelayedEffects instead of running, and ApplyDelayedEffect runs one such timed rule by its Type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimedor;
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// Declares no fields of its own; the state it changes lives on units, targets and the
/// DelayedEffects, DurationEffects, Stage and GameState objects.
/// </summary>
public class GameEffects : PausableSingleton<GameEffects>
{
    #region Applying Effects

    /// <summary>
    /// For Ultimates/Spells
    /// </summary>
    public void ApplyEffects(IEffectSource source, IEffectTarget originalTarget,
        TargetingRule targeting, IList<ApplyEffectRule> effectRules)
    {
        // A null or empty list returns before any targeting lookup, so nothing is searched for.
        if (effectRules == null || !effectRules.Any())
        {
            return;
        }

        // Targeting is resolved once here for the whole list; each rule can still narrow or
        // replace this target through its own Targeting inside ApplyEffect.
        IEffectTarget target = targeting != null
            ? Targeting.FindTarget(source, originalTarget, targeting)
            : originalTarget;

        ApplyEffects(source, target, effectRules);
    }

    /// <summary>
    /// For Units
    /// </summary>
    public void ApplyEffects(IEffectSource source, IEffectTarget target, IList<ApplyEffectRule> effectRules)
    {
        if (effectRules == null || !effectRules.Any())
        {
            return;
        }

        // Rules run in list order. Enabled is checked only in this loop, so a caller that goes
        // straight to ApplyEffect gets no Enabled check.
        for (int i = 0; i < effectRules.Count; i++)
        {
            var effectRule = effectRules[i];
            if (effectRule == null)
            {
                // The index in the log points to the null slot, and continue lets the remaining
                // rules still apply.
                Log.ErrorNullRef("GameEffect", $"effectRule[{i}]");
                continue;
            }

            if (!effectRule.Enabled)
            {
                continue;
            }

            ApplyEffect(source, target, effectRule);
        }
    }

    public void ApplyEffect(IEffectSource source, IEffectTarget target, ApplyEffectRule effectRule, bool reapplied = false)
    {
        // Each null argument is logged by name and abandons the rule before any chance roll or
        // targeting.
        if (source == null)
        {
            Log.ErrorNullRef("GameEffect", "source");
            return;
        }

        if (target == null)
        {
            Log.ErrorNullRef("GameEffect", "target");
            return;
        }

        if (effectRule == null)
        {
            Log.ErrorNullRef("GameEffect", "effectRule");
            return;
        }

        // The chance is rolled once per call and before targeting. A failed roll drops the whole
        // rule, including its registration as a duration effect.
        if (!Roll(effectRule))
        {
            return;
        }

        // With no Targeting on the rule, the target passed in is used unchanged.
        IEffectTarget effectTarget = ApplyTargeting(source, target, effectRule);

        DoApplyEffect(source, effectTarget, effectRule, reapplied);
    }

    /// <summary>
    /// Resolves a rule's target relative to originalTarget. previousTargetUnits reaches FindTarget
    /// only when the rule's Targeting has SkipPreviousTargets set; otherwise it is ignored. The
    /// parameter may be null, as it is for every caller except ApplyAttack.
    /// </summary>
    private static IEffectTarget ApplyTargeting(IEffectSource source, IEffectTarget originalTarget,
        ITargetingRule targetingRule, IEnumerable<Unit> previousTargetUnits = null)
    {
        TargetingRule targeting = targetingRule.Targeting;
        if (targeting == null)
        {
            return originalTarget;
        }

        if (targetingRule.Targeting.SkipPreviousTargets)
        {
            return Targeting.FindTarget(source, originalTarget, targeting, previousTargetUnits);
        }

        return Targeting.FindTarget(source, originalTarget, targeting);
    }

    /// <summary>
    /// A rule with a duration is first handed to DurationEffects; without an initial delay it is
    /// also applied once then, the tick the duration effect counts as done. Its parts run only
    /// with reapplied set. Passing reapplied as true skips the hand-off, which prevents a
    /// duration effect from re-registering itself on every tick.
    /// </summary>
    private void DoApplyEffect(IEffectSource source, IEffectTarget target,
        ApplyEffectRule effectRule, bool reapplied)
    {
        if (!reapplied && effectRule.Duration != null)
        {
            DurationEffects.Instance.Add(new DurationEffect(source, target, effectRule));
            if (effectRule.Duration.InitialDelay <= 0)
            {
                DoApplyEffect(source, target, effectRule, true);
            }
        }
        else
        {
            // The parts run in a fixed order: fx, attacks, heals, buffs, spawns, knockbacks and
            // globals use the target. The steps from AI onward change the source's unit.
            if (effectRule.Fx != null)
            {
                PlayFx(source, target, effectRule.Fx);
            }

            if (effectRule.Attacks != null)
            {
                ApplyAttacks(source, target, effectRule);
            }

            if (effectRule.Heals != null)
            {
                ApplyHeals(source, target, effectRule);
            }

            if (effectRule.Buffs != null)
            {
                ApplyBuffs(source, target, effectRule);
            }

            if (effectRule.Spawns != null)
            {
                ApplySpawns(source, target, effectRule);
            }

            if (effectRule.Knockbacks != null)
            {
                ApplyKnockbacks(source, target, effectRule);
            }

            if (effectRule.Globals != null)
            {
                ApplyModifyGlobals(effectRule);
            }

            // An empty or null AI name means "leave the AI as it is".
            if (!String.IsNullOrEmpty(effectRule.AI))
            {
                SetAI(source, effectRule.AI);
            }

            // Regular acts as the "no change" value, so the rule can never reset a
            // unit back to it here.
            if (effectRule.OverrideDeath != Death.Regular)
            {
                SetUnitDeathOverride(source, effectRule.OverrideDeath);
            }

            // None plays the same no-change role for projectile reactions, so a rule cannot set a
            // unit's reaction to None here.
            if (effectRule.SetProjectileReaction != ProjectileReaction.None)
            {
                SetProjectileReaction(source, effectRule.SetProjectileReaction);
            }

            if (!String.IsNullOrEmpty(effectRule.DebugMessage))
            {
                DisplayDebugMessage(effectRule);
            }

            if (effectRule.DropUnit)
            {
                DropUnit(source);
            }
        }
    }

    private void DropUnit(IEffectSource source)
    {
        // The unit is only told to drop something when it is carrying an attached unit.
        if (source.Unit != null && source.Unit.AttachedUnit != null)
        {
            source.Unit.DropUnit();
        }
    }

    private void DisplayDebugMessage(ApplyEffectRule effectRule)
    {
    }

    private void SetProjectileReaction(IEffectSource source, ProjectileReaction projectileReaction)
    {
        var unit = source.Unit;
        unit.ProjectileReaction = projectileReaction;
    }

    private void SetUnitDeathOverride(IEffectSource source, Death death)
    {
        var unit = source.Unit;
        if (unit == null)
        {
            Log.WarnNullRef("GameEffect", "source.Unit", this);
            return;
        }

        if (unit.OverrideDeath == death)
        {
            return; //nothing new, skipping
        }

        unit.OverrideDeath = death;
    }

    private void SetAI(IEffectSource source, string aiName)
    {
        var unit = source.Unit;
        // A source with no unit, such as a spell, is logged as a warning and changes nothing.
        if (unit == null)
        {
            Log.WarnNullRef("GameEffect", "source.Unit", this);
            return;
        }

        if (unit.AI.ActiveAIName == aiName)
        {
            return; //nothing new, skipping
        }

        unit.AI.ActiveAIName = aiName;
    }

    #endregion

    #region FX

    private void PlayFx(IEffectSource source, IEffectTarget target, IList<FxRule> fxRuleList)
    {
        // Each fx in the list is handled on its own, either queued for later or played now, so one
        // list can mix immediate and delayed fx.
        var count = fxRuleList.Count;

        for (int i = 0; i < count; i++)
        {
            var fx = fxRuleList[i];

            if (fx.Delay > 0)
            {
                // don't play delayed fx yet, add to the list to be played later
                DelayedEffects.Instance.Add(source, target, fx);
                continue; //fx is not played now
            }

            // play fx now
            PlayFx(source, target, fx);
        }
    }

    public void PlayFx(IEffectSource source, IEffectTarget target, FxRule fx)
    {
        // The sorting offset comes from the target's grid row: the negated front-layer Z of that
        // row. This holds even when the visual is centred on the source.
        CreateVisual(source, target, fx, -(int) ZSorter.GetFrontLayerZ(target.Grid.y));

        if (fx.CameraShake > 0f)
        {
            CameraEffect.Instance.Shake(fx.CameraShake);
        }

        if (fx.Vibration)
        {
            VibrationService.Instance.Vibrate();
        }

        // The general sound is requested for every fx. SoundTag adds one impact sound for each
        // unit in the target.
        Sound.Instance.Play(fx.Sound);

        if (!string.IsNullOrEmpty(fx.SoundTag))
        {
            ImpactAudioService.PlaySound(fx.SoundTag, target.Units);
        }
    }

    public UnityEngine.GameObject CreateVisual(IEffectSource source, IEffectTarget target,
        FxRule fx, int sortingOffset = 0)
    {
        // Returns null when the fx names no visual or the name is not registered. PlayFx ignores
        // the result.
        if (string.IsNullOrEmpty(fx.Visual))
        {
            return null;
        }

        GameObject prefab = EffectRegistry.FindByName(fx.Visual);
        if (prefab == null)
        {
            return null;
        }

        // A prefab without a VisualEffect component counts as pooled. This flag is read only in
        // the unattached branch below.
        bool Pooled = true;
        VisualEffect pooledComponent = prefab.GetComponent<VisualEffect>();
        if (pooledComponent != null)
        {
            Pooled = pooledComponent.Pooled;
        }

        UnityEngine.GameObject newObject = null;

        // Attached placement needs three things: the fx is centred on the source or target, it
        // names an attachment point, and that side has a unit. The VisualX/VisualY offset is
        // passed along with the attachment transform.
        if (fx.CenterAt == RelativeTargetingType.Source && fx.AttachmentPoint != AttachmentPoint.None &&
            source.Unit != null)
        {
            UnityEngine.Transform attachmentPoint = FindAttachmentPoint(fx, source.Unit);
            newObject = PoolService.GetVisualEffect(prefab, attachmentPoint,
                new Vector3(fx.VisualX, fx.VisualY), sortingOffset).GameObject;
        }
        else if (fx.CenterAt == RelativeTargetingType.Target && fx.AttachmentPoint != AttachmentPoint.None &&
                 target.Unit != null)
        {
            UnityEngine.Transform attachmentPoint = FindAttachmentPoint(fx, target.Unit);
            newObject = PoolService.GetVisualEffect(prefab, attachmentPoint,
                new Vector3(fx.VisualX, fx.VisualY), sortingOffset).GameObject;
        }
        else
        {
            // Free placement adds the offset to the chosen side's position. For example, VisualX
            // 0.5 and VisualY 1 on a target at (3, 2) gives (3.5, 3). Any CenterAt other than
            // Source uses the target.
            UnityEngine.Vector2 offset = new Vector2(fx.VisualX, fx.VisualY);

            if (fx.CenterAt == RelativeTargetingType.Source)
            {
                offset += source.Position;
            }
            else if (target != null)
            {
                offset += target.Position;
            }

            if (Pooled)
            {
                newObject = PoolService.GetVisualEffect(prefab, null, default(Vector3), sortingOffset).GameObject;
            }
            else
            {
                // A non-pooled prefab gets a fresh instance instead of a pooled one.
                newObject = Instantiate(prefab);
            }
            
            newObject.transform.position = offset;
        }

        // The same offset is written to both the transform Z and the BaseVisualEffect, whichever
        // branch created the object.
        newObject.transform.SetZ(sortingOffset);

        var effect = newObject.GetComponent<BaseVisualEffect>();
        effect.SetZ(sortingOffset);
        return newObject;
    }

    private static Transform FindAttachmentPoint(FxRule fx, Unit unit)
    {
        // When the unit has no transform for the requested point, the visual attaches to the
        // unit's root transform.
        Transform attachmentPoint = unit.GetAttachmentPoint(fx.AttachmentPoint);
        if (attachmentPoint != null)
        {
            return attachmentPoint;
        }

        attachmentPoint = unit.Transform;
        return attachmentPoint;
    }

    #endregion FX

    #region Spawns

    private void ApplySpawns(IEffectSource source, IEffectTarget target, ApplyEffectRule effectRule)
    {
        // Each spawn either runs now or is queued when its Delay is positive.
        foreach (ApplySpawnRule spawn in effectRule.Spawns)
        {
            if (spawn.Delay > 0)
            {
                DelayedEffects.Instance.Add(source, target, spawn);
            }
            else
            {
                ApplySpawn(source, target, spawn);
            }
        }
    }

    private void ApplySpawn(IEffectSource source, IEffectTarget target, ApplySpawnRule spawn)
    {
        // A single spawn rule can produce both a projectile and a viking, each with its own spawn
        // position.
        if (spawn.Projectile != null)
        {
            Vector2 spawnPosition = FindProjectileSpawnPosition(source, spawn);
            SpawnProjectile(source, target, spawn, spawnPosition);
        }

        if (spawn.Viking != null)
        {
            Vector2 spawnPosition = FindVikingSpawnPosition(source, spawn);
            SpawnViking(source, spawn, spawnPosition);
        }
    }

    private void SpawnViking(IEffectSource source, ApplySpawnRule spawn, Vector2 sourcePosition)
    {
        var vikingSpawn = spawn.Viking;
        var name = vikingSpawn.Name;

        // An unknown unit name is logged and no viking is added.
        UnitRule unitRule = Rules.Units.TryGetValue(name);
        if (unitRule == null)
        {
            Log.ErrorNullRef("GameEffect", name, this);
            return;
        }

        // Random offsets are drawn separately on each axis, then the y is clamped to the stage.
        // For example, a source at (2, 1) with X offsets 0 to 1 and Y offsets 0 to 0 lands between
        // x 2 and 3 at y 1, before clamping.
        var position = new Vector2(sourcePosition.x + Random.Range(vikingSpawn.MinXOffset, vikingSpawn.MaxXOffset),
            sourcePosition.y + Random.Range(vikingSpawn.MinYOffset, vikingSpawn.MaxYOffset));
        position = Stage.Instance.ClampY(position);

        // The new viking takes the source unit's rule index minus one and its star count. It takes
        // 0 and 0 when the source has no unit.
        var sourceUnitRank = (source.Unit != null) ? source.Unit.Rule.Index - 1 : 0;
        var sourceStar = (source.Unit != null) ? source.Unit.Stars : 0;
        Stage.Instance.AddViking(unitRule, position, sourceUnitRank, sourceStar);
    }

    private void SpawnProjectile(IEffectSource source, IEffectTarget target,
        ApplySpawnRule spawn, Vector2 spawnPosition)
    {
        string projectileName = spawn.Projectile.Name;
        var projectileDesc = ProjectileRegistry.FindByName(projectileName);
        if (projectileDesc == null)
        {
            Log.ErrorNullRef("GameEffect", projectileName, this);
            return;
        }

        // TriLane fires in up to three rows. Rows that would fall outside the field are left
        // out, so an edge lane fires only two shots.
        if (spawn.Projectile.Type == ProjectileType.TriLane)
        {
            // next row
            if (source.Grid.y >= (Stage.Instance.TotalField.min.y + 1))
            {
                // This shift is taken only when the source row y is at least min.y + 1. With rows
                // 0 to 4, a source in row 0 fires only shifts 0 and -1.
                SpawnProjectile(source, target, spawn, spawnPosition, projectileDesc, 1);
            }

            // same row
            SpawnProjectile(source, target, spawn, spawnPosition, projectileDesc, 0);

            // row above
            if (source.Grid.y <= (Stage.Instance.TotalField.max.y - 1))
            {
                // This shift is taken only when y is at most max.y - 1. A source in row 4 of rows
                // 0 to 4 fires only shifts 1 and 0.
                SpawnProjectile(source, target, spawn, spawnPosition, projectileDesc, -1);
            }
        }
        else
        {
            SpawnProjectile(source, target, spawn, spawnPosition, projectileDesc, 0);
        }
    }

    private static void SpawnProjectile(IEffectSource source, IEffectTarget target, ApplySpawnRule spawn,
        Vector2 spawnPosition, ProjectileDesc projectileDesc, int rowShift)
    {
        // Each row shift gets its own projectile, created at the same spawn position. Only
        // Initialize receives the shift.
        Projectile projectile = (Projectile) Stage.Instance.CreateProjectile(projectileDesc, spawnPosition);
        projectile.Initialize(source, target, spawn, rowShift);
    }

    private static Vector2 FindVikingSpawnPosition(IEffectSource source, ApplySpawnRule spawn)
    {
        // For vikings, Default and any unlisted column use the source position. The off-screen
        // cases keep the source's grid row as y, and OffScreenRight uses one column past the
        // field's max x.
        switch (spawn.Column)
        {
            case ColumnSpawnType.Default:
            default:
                return source.Position;
            case ColumnSpawnType.OffScreenLeft:
                return new Vector2(-4, source.Grid.y);
            case ColumnSpawnType.OffScreenRight:
                return new Vector2(Stage.Instance.TotalField.max.x + 1, source.Grid.y);
        }
    }

    private static Vector2 FindProjectileSpawnPosition(IEffectSource source, ApplySpawnRule spawn)
    {
        switch (spawn.Column)
        {
            case ColumnSpawnType.OffScreenLeft:
                return new Vector2(-4, source.Grid.y);
            case ColumnSpawnType.OffScreenRight:
                return new Vector2(Stage.Instance.TotalField.max.x + 1, source.Grid.y);
            case ColumnSpawnType.Default:
                // A Default projectile takes its x from the unit's projectile point and its y from
                // the unit's position. A source without a unit falls back to its own position.
                if (source.Unit == null)
                {
                    return source.Position;
                }

                return new Vector2(source.Unit.ProjectilePoint.position.x, source.Unit.Position.y);
            default:
                return source.Position;
        }
    }

    #endregion Spawns

    #region Attacks

    private void ApplyAttacks(IEffectSource source, IEffectTarget target,
        ApplyEffectRule effectRule)
    {
        // Gathers the units hit by earlier attacks in this rule, for attacks whose targeting skips
        // previous targets.
        IEnumerable<Unit> previousTargets = null;

        for (int i = 0; i < effectRule.Attacks.Count; i++)
        {
            ApplyAttackRule attackRule = effectRule.Attacks[i];

            // Delayed attacks are queued and add nothing to previousTargets.
            if (attackRule.Delay > 0)
            {
                DelayedEffects.Instance.Add(source, target, attackRule);
            }
            else
            {
                IEffectTarget effectTarget = ApplyAttack(source, target, previousTargets, attackRule);

                // Targets are collected only when another attack follows and this one hit
                // something. Union removes duplicates and is evaluated lazily, when the next
                // attack's targeting enumerates it.
                if (i + 1 < effectRule.Attacks.Count && effectTarget.HasTarget)
                {
                    previousTargets = previousTargets == null
                        ? effectTarget.Units
                        : previousTargets.Union(effectTarget.Units);
                }
            }
        }
    }

    /// <summary>
    /// Applies an attack onto a target. 
    /// </summary>
    /// <param name="target">Can be null for untargeted abilities</param>
    private IEffectTarget ApplyAttack(IEffectSource source, IEffectTarget target,
        IEnumerable<Unit> previousTargets, ApplyAttackRule attackRule)
    {
        // disabled rules can be used as placeholders
        if (!attackRule.Enabled)
        {
            return NoEffectTarget.Default;
        }

        // previousTargets matters here only when the attack's Targeting has SkipPreviousTargets
        // set.
        IEffectTarget effectTarget = ApplyTargeting(source, target, attackRule, previousTargets);

        bool fxPlayed = false;
        // Resistance fx are checked against the single primary target unit only. Every resistance
        // matching the damage type plays its fx, and any such fx replaces the attack's own fx.
        if (effectTarget != null && effectTarget.Unit != null && effectTarget.Unit.Rule.Resistances != null)
        {
            foreach (var resistance in effectTarget.Unit.Rule.Resistances)
            {
                if (resistance.Fx != null && resistance.DamageType == attackRule.DamageType)
                {
                    fxPlayed = true;
                    PlayFx(source, effectTarget, resistance.Fx);
                }
            }
        }

        if (!fxPlayed && attackRule.Fx != null)
        {
            PlayFx(source, effectTarget, attackRule.Fx);
        }

        // Fx still play on a miss. With no units, the attack returns the empty target so
        // ApplyAttacks adds nothing.
        if (effectTarget.Units == null || effectTarget.Units.Count == 0)
        {
            return NoEffectTarget.Default;
        }

        // The bonus factor is clamped to 0.1 to 10 before the star multiplier, and the result is
        // rounded up. For example, Damage 10, bonus 0.5 and multiplier 1.2 gives 10 × 1.5 × 1.2 =
        // 18. A bonus of -2 clamps to 0.1, giving 1.
        int damage = Mathf.CeilToInt(attackRule.Damage * Mathf.Clamp(1f + source.DamageBonus, 0.1f, 10f) *
                                     source.StarDamageMultiplier);
        HitArgs hitArgs = new HitArgs
        {
            Source = source,
            Attacker = source.Unit,
            AttackType = attackRule.AttackType,
            Damage = damage,
            DamageType = attackRule.DamageType,
            TriggerInjured = attackRule.TriggerInjured,
            TriggerMeleeReflect = attackRule.TriggerMeleeReflect,
            AttackRule = attackRule,
            OneShot = attackRule.InstaKill,
            Death = attackRule.Death,
            IgnoreShield = attackRule.IgnoreShield,
        };

        // One HitArgs object is reused for every unit, so the per-unit fields below are set again
        // on each pass.
        for (int i = 0; i < effectTarget.Units.Count; i++)
        {
            Unit unit = effectTarget.Units[i];
            if (unit == null || unit.Dead)
            {
                continue;
            }

            int unitDamage = damage;
            // The critical roll is made separately for each unit, so one attack can crit some
            // units and not others. A critical hit doubles the damage, for example 18 to 36.
            hitArgs.IsCritical = source.CriticalChance > 0 && Random.value < source.CriticalChance;
            if (hitArgs.IsCritical)
            {
                unitDamage *= 2;
            }

            // Reset on each pass so a mitigation flag from the previous unit does not carry over.
            hitArgs.IsMitigated = false;

            var resistances = unit.Rule.Resistances;
            if (resistances != null)
            {
                for (var j = 0; j < resistances.Length; j++)
                {
                    var resistance = resistances[j];
                    // Only the first resistance with the same damage type and a value above
                    // float.Epsilon applies; break stops after it.
                    if (resistance.DamageType != attackRule.DamageType || resistance.Resistance <= float.Epsilon)
                    {
                        continue;
                    }

                    // Truncates toward zero. For example, 36 damage with 0.25 resistance gives
                    // (int)(36 × 0.75) = 27, and 3 damage with 0.9 resistance gives 0.
                    unitDamage = (int) (unitDamage * (1f - resistance.Resistance));
                    hitArgs.IsMitigated = true;
                    break;
                }
            }

            hitArgs.Damage = unitDamage;

            unit.Hit(hitArgs);
        }

        return effectTarget;
    }

    #endregion Attacks

    #region Modify Globals

    private void ApplyModifyGlobals(ApplyEffectRule effectRule)
    {
        // Each global rule runs immediately; globals have no delay handling here.
        for (var i = 0; i < effectRule.Globals.Count; i++)
        {
            var modifyGlobalRule = effectRule.Globals[i];
            ApplyModifyGlobal(modifyGlobalRule);
        }
    }

    private void ApplyModifyGlobal(ModifyGlobalRule modifyGlobalRule)
    {
        // None does nothing, and any other unlisted modification is only logged.
        switch (modifyGlobalRule.Modification)
        {
            case ModifyGlobalType.ResetCooldown:
                ApplyModifyGlobalResetCooldown(modifyGlobalRule);
                break;
            case ModifyGlobalType.None:
                break;
            default:
                Log.Error("GameEffect", "Unknown Modification " + modifyGlobalRule.Modification, this);
                break;
        }
    }

    private static void ApplyModifyGlobalResetCooldown(ModifyGlobalRule modifyGlobalRule)
    {
        // Builds a flag mask from category names. For example, Categories "Unit" and "Ultimate"
        // give Unit | Ultimate. If no name matches, the mask is None.
        var type = UpgradeType.None;
        if (modifyGlobalRule.Categories.Contains("Unit"))
        {
            type |= UpgradeType.Unit;
        }

        if (modifyGlobalRule.Categories.Contains("Spell"))
        {
            type |= UpgradeType.Spell;
        }

        if (modifyGlobalRule.Categories.Contains("Ultimate"))
        {
            type |= UpgradeType.Ultimate;
        }

        GameState.ClearRechargeTimes(type);
    }

    #endregion Modify Globals

    #region Apply Knockback

    private void ApplyKnockbacks(IEffectSource source, IEffectTarget target, ApplyEffectRule effectRule)
    {
        for (var i = 0; i < effectRule.Knockbacks.Count; i++)
        {
            var knockbackRule = effectRule.Knockbacks[i];
            // Delayed knockbacks are queued with the unresolved target, so their targeting happens
            // when they run.
            if (knockbackRule.Delay > 0)
            {
                DelayedEffects.Instance.Add(source, target, knockbackRule);
            }
            else
            {
                ApplyKnockback(source, target, knockbackRule);
            }
        }
    }

    private void ApplyKnockback(IEffectSource source, IEffectTarget target, ApplyKnockbackRule knockbackRule)
    {
        // Disabled rules and non-positive distances return before any targeting lookup.
        if (!knockbackRule.Enabled)
        {
            return;
        }

        if (knockbackRule.Distance <= 0)
        {
            return;
        }

        IEffectTarget effectTarget = ApplyTargeting(source, target, knockbackRule);
        if (effectTarget.Units == null || effectTarget.Units.Count == 0)
        {
            return;
        }

        // Null or dead units in the list are filtered in ApplyKnockbackToUnit.
        for (var i = 0; i < effectTarget.Units.Count; i++)
        {
            Unit unit = effectTarget.Units[i];

            ApplyKnockbackToUnit(source, unit, knockbackRule);
        }
    }

    private static void ApplyKnockbackToUnit(IEffectSource source, Unit unit, ApplyKnockbackRule knockbackRule)
    {
        if (unit == null || unit.Dead)
        {
            return;
        }

        AI ai = unit.AI;
        if (ai == null)
        {
            return;
        }

        // Uses Unity's object truth test, so a missing or destroyed component both count as
        // absent. Units without this ability cannot be knocked back.
        MoveKnockbackAbility ability = ai.GetComponent<MoveKnockbackAbility>();
        if (!ability)
        {
            return;
        }

        // The chance is rolled per unit, after the unit is known to be knockable. A failed roll
        // skips the ShieldBreaker buff as well.
        if (!Roll(knockbackRule))
        {
            return;
        }

        // The push direction comes from the source's facing, not the unit's. For example, with a
        // source facing Left, a unit at (5, 1) pushed distance 2 goes to (7, 1); any other facing
        // sends it to (3, 1).
        Vector2 unitFacing = source.Facing == Facing.Left ? Vector2.right : -Vector2.right;
        Vector2 position = unit.Position + unitFacing * knockbackRule.Distance;

        // ShieldBreaker lasts exactly as long as the knockback movement, since both use the rule's
        // Duration.
        unit.Buffs.ApplyBuff(BuffEffectType.ShieldBreaker, knockbackRule.Duration);

        ai.Cast(ability, new AbilityArgs
        {
            Position = position,
            Height = knockbackRule.Height,
            Duration = knockbackRule.Duration,
        });
    }

    #endregion Apply Knockback


    #region Heal

    private void ApplyHeals(IEffectSource source, IEffectTarget target, ApplyEffectRule applyEffectRule)
    {
        for (var i = 0; i < applyEffectRule.Heals.Count; i++)
        {
            var healRule = applyEffectRule.Heals[i];
            if (healRule.Delay > 0)
            {
                DelayedEffects.Instance.Add(source, target, healRule);
            }
            else
            {
                ApplyHeal(source, target, healRule);
            }
        }
    }

    private void ApplyHeal(IEffectSource source, IEffectTarget target, ApplyHealRule healRule)
    {
        if (!healRule.Enabled)
        {
            return;
        }

        IEffectTarget effectTarget = ApplyTargeting(source, target, healRule);
        // An empty unit list simply skips the loop below.
        if (effectTarget.Units == null)
        {
            return;
        }

        for (var i = 0; i < effectTarget.Units.Count; i++)
        {
            Unit unit = effectTarget.Units[i];
            if (unit == null || unit.Dead)
            {
                continue;
            }

            // The heal amount is passed as set on the rule; no source bonuses or multipliers
            // apply.
            unit.Heal(healRule.Heal);
        }
    }

    #endregion Heal

    #region Buffs

    private void ApplyBuffs(IEffectSource source, IEffectTarget target, ApplyEffectRule applyEffectRule)
    {
        for (var i = 0; i < applyEffectRule.Buffs.Count; i++)
        {
            var buffRule = applyEffectRule.Buffs[i];
            // Delayed buffs are queued with the unresolved target, so targeting and conditions are
            // checked when they run.
            if (buffRule.Delay > 0)
            {
                DelayedEffects.Instance.Add(source, target, buffRule);
            }
            else
            {
                ApplyBuff(source, target, buffRule);
            }
        }
    }

    /// <summary>
    /// The result starts false. Under HasBuff, it turns true if the unit has any listed buff. Under
    /// NotHasBuff, it turns true if the unit lacks any listed buff. An empty list never applies.
    /// </summary>
    private bool BuffConditionsApply(Unit target, ApplyBuffRule buffRule)
    {
        var buffCondition = buffRule.BuffCondition;
        bool applyBuffConditions = false;

        foreach (string buff in buffCondition.Buffs)
        {
            switch (buffCondition.Type)
            {
                case BuffConditionType.HasBuff:
                    applyBuffConditions = target.Buffs.HasBuff(buff) ? true : applyBuffConditions;
                    break;
                case BuffConditionType.NotHasBuff:
                    applyBuffConditions = target.Buffs.HasBuff(buff) ? applyBuffConditions : true;
                    break;
            }
        }

        return applyBuffConditions;
    }

    private void ApplyBuff(IEffectSource source, IEffectTarget target, ApplyBuffRule applyBuffRule)
    {
        if (!applyBuffRule.Enabled)
        {
            return;
        }

        // Zero chance returns before targeting. Positive chances are rolled per unit in
        // ApplyBuffToUnit.
        if (applyBuffRule.Chance <= 0)
        {
            return;
        }

        IEffectTarget buffTarget = ApplyTargeting(source, target, applyBuffRule);
        if (buffTarget == null)
        {
            Log.ErrorNullRef("GameEffect", "buffTarget", this);
            return;
        }

        // A target reporting no target stops here even if its unit list is non-empty.
        if (buffTarget.HasTarget == false)
        {
            return;
        }

        if (buffTarget.Units == null)
        {
            return;
        }

        for (var i = 0; i < buffTarget.Units.Count; i++)
        {
            Unit unit = buffTarget.Units[i];
            if (unit == null || unit.Dead)
            {
                continue;
            }

            // A rule with no BuffCondition applies to every living unit in the target.
            if (applyBuffRule.BuffCondition == null || BuffConditionsApply(unit, applyBuffRule))
            {
                ApplyBuffToUnit(applyBuffRule, unit);
            }
        }
    }

    private static void ApplyBuffToUnit(ApplyBuffRule applyBuffRule, Unit unit)
    {
        // Each unit gets its own roll, so a 0.5 chance over four units can buff any number of them
        // from zero to four.
        if (!Roll(applyBuffRule))
        {
            return;
        }

        // Remove expires the named buff instead of applying it; Duration and FlatShieldBonus are
        // then unused.
        if (applyBuffRule.Remove)
        {
            unit.Buffs.ExpireBuff(applyBuffRule.Buff);
        }
        else
        {
            unit.Buffs.ApplyBuff(applyBuffRule.Buff, applyBuffRule.Duration, applyBuffRule.FlatShieldBonus);
        }
    }

    #endregion Buffs

    private static bool Roll(IChanceRule chanceRule)
    {
        var chance = chanceRule.Chance;

        // Chance at or above 1 always succeeds and at or below 0 always fails, with no random draw
        // in either case.
        if (chance >= 1f)
        {
            return true;
        }

        if (chance <= 0f)
        {
            return false;
        }

        // Otherwise the draw succeeds when Random.value is at most the chance. For example, a
        // chance of 0.25 succeeds about one time in four.
        float value = Random.value;
        if (value <= chance)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Runs one timed rule immediately, bypassing its Delay check.
    /// </summary>
    public void ApplyDelayedEffect(IEffectSource source, IEffectTarget target, ITimedRule rule)
    {
        switch (rule.Type)
        {
            case RuleType.ApplyAttack:
                // No previous targets are passed, so a delayed attack that skips previous targets
                // sees none.
                ApplyAttack(source, target, null, rule as ApplyAttackRule);
                break;
            case RuleType.ApplyBuff:
                ApplyBuff(source, target, rule as ApplyBuffRule);
                break;
            case RuleType.ApplyHeal:
                ApplyHeal(source, target, rule as ApplyHealRule);
                break;
            case RuleType.ApplyKnockback:
                ApplyKnockback(source, target, rule as ApplyKnockbackRule);
                break;
            case RuleType.ApplySpawn:
                ApplySpawn(source, target, rule as ApplySpawnRule);
                break;
            case RuleType.Fx:
                PlayFx(source, target, rule as FxRule);
                break;
            default:
                // Rule types without a handler here throw, naming the type.
                throw new ArgumentOutOfRangeException(rule.Type.ToString());
        }
    }
}
