/*
 * Flies a projectile straight ahead for one second, then steers it toward its effect target. When
 * the target is lost it asks Targeting for a new one. If none is found it circles for two seconds
 * and then retries, and if that fails too it veers toward a random point in the field and bursts
 * after one second. Each update moves it, moves its area matcher to the new position, and asks the
 * stage registry for units in that area. Any hit applies the rule's effects, removes the
 * projectile through the stage and then raises Destroyed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;

public class SeekingProjectile: Projectile {
    /// <summary>
    /// Static toggle: successive projectiles get -1, 1, -1… as their circling direction.
    /// </summary>
    private static int nextSeekingProjectileRotationDirection = -1;

    private Unit Attacker { get; set; }
    private ProjectileRule Rule { get; set; }
    private IEffectTarget EffectTarget { get; set; }

    private Mode mode;
    private int seekingRotationDirection = 1;

    public Transform Model;

    public Vector2 From;

    public GameObject ImpactPrefab;

    private Vector2 initPosition;
    private Vector3 initModelPosition;
    private float stateTime;

    public Action Destroyed;

    public SeekingProjectile() {
    }

    public void Awake() {
        // A static counter gives each instance its own sort order for GetZ.
        sortOrder = gSortOrder++;
        if (Model != null) {
            // Remembers the model's starting local offset so Initialize can restore it when a
            // pooled instance is reused.
            initModelPosition = Model.localPosition;
        }
    }

    public override void Initialize(IEffectSource caster, IEffectTarget effectTarget, ApplySpawnRule spawn, int rowShift) {
        seekingRotationDirection = nextSeekingProjectileRotationDirection;
        nextSeekingProjectileRotationDirection = -nextSeekingProjectileRotationDirection;
        EffectTarget = effectTarget;
        Side = caster.Side;
        EnemySide = caster.EnemySide;
        Rule = spawn.Projectile;
        if (caster.Unit != null) {
            Attacker = caster.Unit;
            DamageBonus = caster.Unit.DamageBonus;
            CriticalChance = caster.Unit.CriticalChance;
        } else {
            Attacker = null;
            DamageBonus = 0;
            CriticalChance = 0;
        }

        mode = Mode.Ahead;
        initPosition = Vector2.zero;
        velocity = new Vector2(Rule.Speed, 0f);

        if (Model) Model.localPosition = initModelPosition;

        // Starts at the attacker's projectile point horizontally, keeping the projectile's current
        // height.
        if (Attacker && Attacker.ProjectilePoint) {
            initPosition = Transform.position;
            this.Position = new Vector2(Attacker.ProjectilePoint.position.x, initPosition.y);
        }

        From = Transform.position;

        // Damage bonus and critical chance are copied from the caster's unit, or are zero when the
        // caster has no unit.
        source = new ProjectileEffectSource(this, Side, DamageBonus, CriticalChance, Facing.Right, caster.StarDamageMultiplier);

        // The hit area is Width by Height around Position and searches only the enemy side;
        // PausableUpdate moves it along each frame.
        unitMatcher = Matchers.CreateAreaMatcher(
            Source,
            Position,
            Rule.Targeting.Width,
            Rule.Targeting.Height,
            EnemySide,
            Rule.Targeting.Selection);
    }

    protected override float GetZ(float gridX, float gridY) {
        return ZSorter.GetZ(gridY, 1f, sortOrder);
    }

    private int sortOrder;
    private static int gSortOrder = 0;

    IUnitMatcher unitMatcher;
    private Vector2 velocity;

    /// <summary>
    /// Movement runs first, so the hit test uses this frame's new position. With no units in the
    /// area the projectile just keeps flying.
    /// </summary>
    protected override void PausableUpdate() {
        MoveSeeking();
        unitMatcher.MoveTo(Position);

        List<Unit> enemies = PausableSingleton<Stage>.Instance.Registry.FindUnits(unitMatcher).ToList();

        if (enemies.Count == 0)
            return;

        HitEnemies(enemies);
        OnEndAchieved();
    }

    private void MoveSeeking() {
        stateTime += Time.deltaTime;
        Position += velocity*Time.deltaTime;
        // Turns the transform to face along the current velocity.
        this.transform.rotation = Quaternion.FromToRotation(Vector2.right,velocity);

        switch (mode) {
            case Mode.Ahead:
                if (stateTime > 1f) {
                    SetMode(Mode.Seeking);
                }
                break;
            case Mode.Seeking:
                if (EffectTarget.HasTarget) {
                    Vector3 targetDirection = (EffectTarget.Position - Position).normalized*Rule.Speed;
                    // Turns the velocity toward the target by at most deltaTime radians per frame
                    // (about one radian per second), with length changes capped by Rule.Speed.
                    velocity = Vector3.RotateTowards(velocity, targetDirection, Time.deltaTime, Rule.Speed);
                } else {
                    EffectTarget = Targeting.FindTarget(source, Rule.Retargeting);
                    if (!EffectTarget.HasTarget) {
                        // Reversing the direction here makes each retargeting circle turn the
                        // other way from the previous one.
                        seekingRotationDirection = -seekingRotationDirection;
                        SetMode(Mode.Retargeting);
                    }
                }
                break;
            case Mode.Retargeting:
                // Spins the heading by 180 × deltaTime per frame. After two seconds it tries again
                // to find a target, and if that fails it switches to Suicide mode.
                velocity = Vector2Helper.Rotate(velocity, Time.deltaTime*180*seekingRotationDirection);
                if (stateTime > 2f) {
                    EffectTarget = Targeting.FindTarget(source, Rule.Retargeting);
                    SetMode(EffectTarget.HasTarget ? Mode.Seeking : Mode.Suicide);
                }
                break;
            case Mode.Suicide:
                // A fresh random point in the total field is chosen every frame, so the path
                // wanders. The turn rate here is up to π × deltaTime per frame.
                EffectTarget = new PositionEffectTarget(RectHelper.RandomValue(PausableSingleton<Stage>.Instance.TotalField));
                Vector3 random = (EffectTarget.Position - Position).normalized * Rule.Speed;
                velocity = Vector3.RotateTowards(velocity, random, Time.deltaTime*Mathf.PI, Rule.Speed);

                if (stateTime > 1f) {
                    Impact();
                    OnEndAchieved();
                }
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// Resetting stateTime makes each mode's time limit count from entry into that mode.
    /// </summary>
    private void SetMode(Mode newMode) {
        mode = newMode;
        stateTime = 0f;
    }

    /// <summary>
    /// Effects are applied to every unit found, and an impact effect is spawned once per unit.
    /// </summary>
    private void HitEnemies(List<Unit> enemies) {
        for (int i = 0; i < enemies.Count; i++) {
            PausableSingleton<GameEffects>.Instance.ApplyEffects(Source, enemies[i].Target, Rule.Effects);
            Impact();
        }
    }

    private void OnEndAchieved() {
        PausableSingleton<Stage>.Instance.DestroyProjectile(this);
        if (Destroyed != null) Destroyed.Invoke();
    }

    private void Impact() {
        if (ImpactPrefab != null) {
            AutoPoolParticleSystem impactEffect = PoolService.Get<AutoPoolParticleSystem>(ImpactPrefab, AssetHelper.GetGroup("Impact"));
            impactEffect.Prefab = ImpactPrefab;
            // The impact is placed at the projectile's position plus the model's original local
            // offset.
            impactEffect.transform.position = Transform.position + (Vector3)initModelPosition;
        } else {
            Log.Error("Game", this + " has null ImpactPrefab.", GameObject);
        }
    }

    private enum Mode {
        Ahead,
        Seeking,
        Retargeting,
        Suicide
    }

    public void OnDestroy() {
    }
}
