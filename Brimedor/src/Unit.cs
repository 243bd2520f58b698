/*
 * Models one stage unit: its hit points, buffs and status effects, incoming hits, death, and the
 * items and units it carries. Awake builds the BuffSet and the effect source and target, and Start
 * subscribes to the buff status events, so both must run before hits or status changes arrive.
 * AddUnitToStage registers for rule changes, resets the visuals and sets the starting hit points
 * from MaxHitPoints, which reads Rule. Damage enters through Hit, goes through DoHit's modifier,
 * shield and leech steps, and ends in Kill once hit points reach zero. Update handles lifetime,
 * cover expiry and resource generation, while PausableUpdate drives the AI and ticks the buffs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Brimedor;
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = System.Random;

public class Unit : Entity
{
	/// <summary>
	/// Starts as Impact and is replaced by the rule's value whenever UnitRule is assigned.
	/// </summary>
	private ProjectileReaction projectileReaction = ProjectileReaction.Impact;

    [NonSerialized]
    private UnitSettings settings;
    [NonSerialized]
    private AI ai;
    [NonSerialized]
    private UnitRule unitRule;
	public bool AutomaticDamageFace = true;
    public bool IsPreSpawned;
    public bool KnockedBack;
	/// <summary>
	/// Nesting counter: each Lock needs a matching UnLock before Locked turns false again.
	/// </summary>
	private int lockCount;

	/// <summary>
	/// Stage time of the latest hit that reached DoHit.
	/// </summary>
	public float LastHitTime;
	public float LastCastTime;
	/// <summary>
	/// Set by Cover; Update compares it with coverPeriod to clear Covered.
	/// </summary>
	public float LastCoverTime;

    [NonSerialized]
	private int minimumHitPoints;

	public Death OverrideDeath = Death.None;
	/// <summary>
	/// Fraction of MaxHitPoints set in AddUnitToStage; 0.8 with a maximum of 150 gives 120.
	/// </summary>
	public float StartingHealthPercent = 1f;

	private bool dead;
	private readonly List<Renderer> renders = new List<Renderer>();
	private Vector2 reservedGrid = -Vector2.one;

	private GameObject item;
	/// <summary>
	/// Holds the item taken by DetachItem so that OnDie can unparent it and send it OnDropItem.
	/// </summary>
	private GameObject detachedItem;
	private float coverPeriod;

	private GameObject iceBlock;
	private GameObject zappedSelection;

	private float createTime;

	[NonSerialized]
	private int hitPoints;

	private BuffSet buffs;

	private Unit attachedTo;

	/// <summary>
	/// Seconds accumulated toward the next mojo payout in GenerateMojo; goldTime does the same for
	/// GenerateGold.
	/// </summary>
	private float mojoTime;
	private float goldTime;

	public UnitSettings Settings
	{
		get { return settings; }
		set { settings = value; }
	}

	public AI AI
	{
		get { return ai; }
		set { ai = value; }
	}

	public UnitRule UnitRule
	{
		get { return unitRule; }
		set
		{
			unitRule = value;
			// Dereferences the new value, so assigning null throws before the field change is
			// usable.
			projectileReaction = unitRule.ProjectileReaction;
		}
	}

	public Transform HealthbarPoint { get { return Settings.HealthbarPoint; } }
	public Transform StatusbarPoint { get { return Settings.HealthbarPoint; } }
	public Transform ProjectilePoint { get { return Settings.ProjectilePoint; } }
	public Transform DamageNumberPoint { get { return Settings.DamageNumberPoint; } }
	public Transform OverheadIconPoint { get { return Settings.OverheadIconPoint; } }
	public Transform GroundPoint { get { return Settings.GroundPoint; } }
	public Transform ChestPoint { get { return Settings.ChestPoint; } }
	public Transform HeadPoint { get { return Settings.HeadPoint; } }
	public Transform BackPoint { get { return Settings.BackPoint; } }

	public ProjectileReaction ProjectileReaction
	{
		get { return projectileReaction; }
		set { projectileReaction = value; }
	}

	public bool Protected { get; set; }

	public BuffSet Buffs { get { return buffs; } }

	public float CriticalChance { get { return Rule.CriticalChance; } }

	/// <summary>
	/// Assigned in OnRulesChanged. The null-guarded getters below return 0 until then, while
	/// CriticalChance, KillScore and the regeneration getters read it directly.
	/// </summary>
	public UnitLevelRule Rule { get; private set; }

	public bool Targetable { get { return !buffs.HasStatusEffect(StatusEffectMask.Untargetable); } }

	public virtual UnitSide Side { get { return UnitSide.None; } }

	public bool Covered { get; private set; }

	public bool Dead { get { return dead; } }

	public bool Stunned { get { return buffs.HasStatusEffect(StatusEffectMask.Stun); } }

	public bool Frozen { get { return buffs.HasStatusEffect(StatusEffectMask.Freeze); } }

	public bool LightningStroke { get { return buffs.HasStatusEffect(StatusEffectMask.LightningStroke); } }

	public bool Hidden { get; set; }

	public int KillScore { get { return Rule.Enemy.Cost; } }

	public virtual bool ReservesGrid { get { return UnitRule.Tile != null && UnitRule.Tile.ReserveGrid; } }

	protected override float GetZ(float gridX, float gridY)
	{
		return ZSorter.GetBackLayerZ(gridY);
	}

	public override Facing DefaultFacing
	{
		// Enemy-side units face left by default and all other sides face right.
		get { return Side == UnitSide.Enemy ? Facing.Left : Facing.Right; }
	}

	public bool IsImmuneToBuff(string buffName)
	{
		return Rule.BuffImmunities != null && Rule.BuffImmunities.Contains(buffName);
	}

	public bool Locked { get { return lockCount > 0; } }

	/// <summary>
	/// Neutral units (UnitSide.None) have no opposing side.
	/// </summary>
	public UnitSide EnemySide
	{
		get
		{
			switch (Side)
			{
				case UnitSide.Player: return UnitSide.Enemy;
				case UnitSide.Enemy: return UnitSide.Player;
				default: return UnitSide.None;
			}
		}
	}

	public float HealthPercent
	{
		get { return (float)HitPoints / MaxHitPoints; }
		// Clamps to 0..1 and truncates: 0.55 of 150 is 82.5, which stores 82.
		set { HitPoints = (int) (Mathf.Clamp01(value) * MaxHitPoints); }
	}

	public int HitPoints
	{
		get { return hitPoints; }
		private set
		{
			// Raises the value to MinimumHitPoints but does not cap it at MaxHitPoints; Heal does
			// that capping. The texture is refreshed only when the stored value actually changes.
			var newHitPoints = Mathf.Max(value, MinimumHitPoints);
			if (hitPoints != newHitPoints)
			{
				hitPoints = newHitPoints;
				UpdateTexture();
			}
		}
	}

    public int MinimumHitPoints
	{
		get { return minimumHitPoints; }
		set { minimumHitPoints = value; }
	}

	public Unit AttachedTo
	{
		get { return attachedTo; }
	}

	public void Awake()
	{
		// Buffs and the effect source and target are built here so they exist before Start, Hit or
		// any trigger uses them.
		buffs = new BuffSet(this);
		source = new UnitEffectSource(this);
		target = new UnitEffectTarget(this);
    }

	protected void Start()
	{
		buffs.BuffStatusesAdded += OnBuffStatusesAdded;
		buffs.BuffStatusesRemoved += OnBuffStatusesRemoved;
	}

	public void AddUnitToStage()
	{
		Rules.AddRulesChangedListener(OnRulesChanged, true);

		if(Settings.MaterialEffect != null)
		{
			Settings.MaterialEffect.ResetValues();
		}

		Settings.ResetSortOrder();
		Settings.UpdateSortOrder(SortingLayer.NameToID("Default"), 0);

		createTime = Stage.Instance.Time;

		MinimumHitPoints = MinimumHitPoints;

		// The maximum is read after the rule listener is registered, because MaxHitPoints returns
		// 0 while Rule is null.
		HitPoints = Mathf.RoundToInt(MaxHitPoints * StartingHealthPercent);

		// Spawn triggers pass no categories, so any trigger carrying a category condition is
		// skipped.
		ApplyTriggers(Source, Target, UnitEffectTriggerType.Spawn, null);

		if (GameOverlay.HasInstance())
		{
			GameOverlay.Instance.AddUnit(this);
		}
	}

    public void RemoveUnitFromStage()
	{
		if (GameOverlay.HasInstance())
		{
			GameOverlay.Instance.RemoveUnit(this);
		}
		Rules.DeregisterRulesChangedListener(OnRulesChanged);
	}

	private void OnRulesChanged()
	{
		// Pushes the current rule to Settings and resizes the footprint before the per-level rule
		// is looked up by name and Level.
		Settings.UnitRule = UnitRule;

		Size = new Vector2(UnitRule.Width, UnitRule.Height);

		Rule = UnitService.LevelRule(UnitRule.Name, Level);
		if (Rule != null)
		{
			if (Rule.Abilities != null && Rule.Abilities.Any())
			{
				AI.CreateAbilitiesFromRules(Rule);
			}
		}
		else
		{
			// Fallback rule with Health 100, so later reads of Rule do not hit null when no level
			// rule exists.
			Rule = new UnitLevelRule() {Index = 1, Health = 100};
		}
	}

	/// <summary>
	/// Walks the rule's triggers in list order and applies the effects of each one whose type
	/// matches. A trigger with a non-empty category condition fires only when the categories list
	/// contains that category, so a null list skips it. Triggers with no effects are skipped.
	/// </summary>
	private void ApplyTriggers(IEffectSource effectSource, IEffectTarget effectTarget,
			UnitEffectTriggerType trigger, List<string> categories)
	{
		var triggers = Rule.Triggers;
		if (triggers == null)
		{
			return;
		}

		for (var i = 0; i < triggers.Count; i++)
		{
			if (triggers[i].Type != trigger)
			{
				continue;
			}

			if (triggers[i].Conditions != null)
			{
				var category = triggers[i].Conditions.Category;
				if (!string.IsNullOrEmpty(category)
						&& (categories == null || !categories.Contains(category)))
				{
					continue;
				}
			}

			var effects = triggers[i].Effects;
			if (effects == null || effects.Count == 0)
			{
				continue;
			}
			GameEffects.Instance.ApplyEffects(effectSource, effectTarget, effects);
		}
	}

	public Transform GetAttachmentPoint(AttachmentPoint attachmentPoint)
	{
		switch (attachmentPoint)
		{
			case AttachmentPoint.CENTER: return Transform;
			case AttachmentPoint.DamageNumber: return DamageNumberPoint;
			case AttachmentPoint.Healthbar: return HealthbarPoint;
			case AttachmentPoint.Projectile: return ProjectilePoint;
			case AttachmentPoint.OverheadIcon: return OverheadIconPoint;
			case AttachmentPoint.Ground: return GroundPoint;
			case AttachmentPoint.Chest: return ChestPoint;
			case AttachmentPoint.Head: return HeadPoint;
			case AttachmentPoint.Back: return BackPoint;
			default: return Transform;
		}
	}

	private void OnBuffStatusesAdded(StatusEffectMask statusEffectMask)
	{
		// Handles each single status type whose bits are all in the mask, so a mask that adds
		// several effects at once dispatches each one.
		for (var i = 0; i < BuffSet.AllStatusEffectTypes.Count; i++)
		{
			var statusEffect = BuffSet.AllStatusEffectTypes[i];
			if ((statusEffectMask & statusEffect) != statusEffect)
			{
				continue;
			}
			OnStatusEffectApplied(statusEffect);
		}

		// Freeze pauses the child scripts on top of the ice block that OnStatusEffectApplied
		// creates; Invisible turns off every renderer.
		if ((statusEffectMask & StatusEffectMask.Freeze) > 0)
		{
			FreezeScripts();
		}

		if ((statusEffectMask & StatusEffectMask.Invisible) > 0)
		{
			RenderUtils.ToggleRenderers(gameObject, false);
		}
	}

	private void OnBuffStatusesRemoved(StatusEffectMask statusEffectMask)
	{
		var statusEffectTypes = BuffSet.AllStatusEffectTypes;
		for (var i = 0; i < statusEffectTypes.Count; i++)
		{
			if ((statusEffectMask & statusEffectTypes[i]) != statusEffectTypes[i])
			{
				continue;
			}
			OnStatusEffectRemoved(statusEffectTypes[i]);
		}

		if ((statusEffectMask & StatusEffectMask.Freeze) > 0)
		{
			UnFreezeScripts();
		}

		if ((statusEffectMask & StatusEffectMask.Invisible) > 0)
		{
			RenderUtils.ToggleRenderers(gameObject, true);
		}
	}

	public float HealthLeechFactor { get { return Rule != null ? Rule.HealthLeechFactor : 0.0f; } }

	public int HealthLeech { get { return Rule != null ? Rule.HealthLeech : 0; } }

	public int RegenerationHealthPerSecond { get { return Rule.RegenerationHealthPerSecond; } }

	public float RegenerationDelay { get { return Rule.RegenerationDelay; } }

	public int MaxHitPoints { get { return Rule != null ? Mathf.CeilToInt(Rule.Health * StarHealthMultipler) : 0; } }

	public float BaseSpeed { get { return Rule != null ? Rule.Speed : 0.0f; } }

	public float AttackSpeedBonus
	{
		get { return Rule != null ? Rule.AttackSpeedBonus + Buffs.GetBonus(BuffEffectType.AttackSpeed) : 0.0f; }
	}

	public float CooldownReduction { get { return Mathf.Clamp01(Buffs.GetBonus(BuffEffectType.CooldownReduction)); } }

	public float MoveSpeedBonus
	{
		get { return Rule != null ? Rule.MoveSpeedBonus + Buffs.GetBonus(BuffEffectType.MoveSpeed) : 0.0f; }
	}

	public bool CanAttack { get { return buffs.CanAttack; } }

	public bool CanMove { get { return buffs.CanMove; } }

	public float DamageBonus { get { return Buffs.GetBonus(BuffEffectType.Damage); } }

	public string UnitPrefab { get { return UnitRule.Prefab; } }

	/// <summary>
	/// Hit handling order: record time, notify Settings, apply the OnHit rule, apply Vulnerable,
	/// absorb with the shield, then apply damage, leech, stun and the damage number. The OnHit rule
	/// runs even if the final damage ends up 0.
	/// </summary>
	protected virtual void DoHit(HitArgs hitArgs)
	{
		LastHitTime = Stage.Instance.Time;

		Settings.OnHit(hitArgs);

		if (hitArgs.OnHit != null)
		{
			ApplyOnAttackRule(hitArgs.OnHit, hitArgs.Source);
		}

		var damage = hitArgs.Damage;

		// Add first, then multiply and round: 10 damage with add 2 and multiply 1.5 gives 18.
		if (buffs.HasStatusEffect(StatusEffectMask.Vulnerable))
		{
			int add;
			float multiply;
			buffs.GetVulnerableModifiers(out add, out multiply);
			damage += add;
			damage = Mathf.RoundToInt(damage * multiply);
		}

		if (buffs.HasStatusEffect(StatusEffectMask.Shield))
		{
			if (!hitArgs.IgnoreShield)
			{
				// HitShield returns what passes through; if 18 comes in and 5 passes, the shield
				// number shows 13.
				var remainingDamage = buffs.HitShield(damage);
				var reducedDamage = damage - remainingDamage;
				GameOverlay.Instance.CreateShieldDamageNumber(this, reducedDamage);
				damage = remainingDamage;
			}
		}

		// A fully absorbed hit stops here, so the OnDamage rule, leech, stun and damage number are
		// all skipped.
		if (damage == 0)
		{
			return;
		}

		if (hitArgs.OnDamage != null)
		{
			ApplyOnAttackRule(hitArgs.OnDamage, hitArgs.Source);
		}

		HitPoints -= damage;

		LeechHealth(hitArgs, damage);

		// A stun status on the hit becomes a "Stun" buff lasting StatusEffectTickCount.
		if (hitArgs.StatusEffect == StatusEffectMask.Stun)
		{
			OnStun(hitArgs.StatusEffectTickCount);
		}
		GameOverlay.Instance.CreateDamageNumber(hitArgs.Source, this, damage);

		UpdateTexture();
	}

	/// <summary>
	/// Removes the buffs the rule lists, then applies its effects from the attacker's source onto
	/// this unit.
	/// </summary>
	private void ApplyOnAttackRule(OnAttackRule onAttackRule, IEffectSource attackSource)
	{
		buffs.ExpireBuffs(onAttackRule.RemovesBuffs);

		if (onAttackRule.Effects != null)
		{
			GameEffects.Instance.ApplyEffects(attackSource, Target, onAttackRule.Effects);
		}
	}

	/// <summary>
	/// Heals the attacker by ceil(damage × HealthLeechFactor) + HealthLeech, using the damage left
	/// after Vulnerable and the shield. For example, 13 damage with factor 0.1 and flat 1 heals 2 +
	/// 1 = 3. A missing or destroyed attacker is ignored.
	/// </summary>
	private static void LeechHealth(HitArgs hitArgs, int actualDamage)
	{
		var attacker = hitArgs.Attacker;
		if (!attacker)
		{
			return;
		}

		if (attacker.HealthLeech <= 0 && attacker.HealthLeechFactor <= 0.0f)
		{
			return;
		}

		var leechAmount = Mathf.CeilToInt(actualDamage * attacker.HealthLeechFactor) + attacker.HealthLeech;
		if (leechAmount <= 0)
		{
			return;
		}

		attacker.Heal(leechAmount);
	}

	private void DropDamagedPart(GameObject part)
	{
		if (part)
		{
			part.SendMessage("OnDropPart", this);
		}
	}

	/// <summary>
	/// Plays the burn effect at the item on the front layer and tells the item it burned out. It
	/// clears item at once so other code sees no item, and returns the old object to the pool after
	/// a one-second wait. Expects item to be set.
	/// </summary>
	private IEnumerator BurnOutItem()
	{
		var position = item.transform.position;
		var burnPrefab = GameConstants.Instance.BurnOutItemEffectPrefab;
		var burn = PoolService.Get<AutoPoolParticleSystem>(burnPrefab,
				AssetHelper.GetGroup("Items"), position, Quaternion.identity, Vector3.one);
		burn.Prefab = burnPrefab;
		TransformHelper.SetZ(burn.transform, ZSorter.GetFrontLayerZ(Grid.y));
		var prevItem = item;
		prevItem.SendMessage("OnBurnOut");
		item = null;
		yield return WaitForSeconds(1.0f);
		PoolService.Destroy(prevItem);
	}

	/// <summary>
	/// item is cleared even when there was none; OnUnitDroppedItem is broadcast to this object's
	/// components without needing a receiver.
	/// </summary>
	public void DropItem()
	{
		if (item)
		{
			item.SendMessage("OnDropItem", this);
			SendMessage("OnUnitDroppedItem",
					null,
					SendMessageOptions.DontRequireReceiver);
		}
		item = null;
	}

	public void DetachItem()
	{
		detachedItem = item;
		item = null;
	}

	[ExposeInEditor]
	protected void Kill()
	{
		Kill(Death.EXPLODE, null, null, true);
	}

	/// <summary>
	/// dead is set first so that OnStatusEffectApplied ignores any status added during the death
	/// steps. Order: drop the item, expire buffs, run death triggers, OnDie, Settings.Die,
	/// AI.OnDie, remove from stage, then award mojo.
	/// </summary>
	public void Kill(Death death, UnitRule attacker = null, AbilityDesc attack = null, bool suicide = false)
	{
		dead = true;
		HitPoints = 0;

		DropItem();

		// Buffs expire before the death triggers, so Death-trigger effects see a unit without
		// buffs.
		buffs.ExpireAllBuffs();

		ApplyTriggers(Source, Target, UnitEffectTriggerType.Death, null);

		var deathArgs = new DeathArgs
		{
			Death = death,
			Grid = Grid,
			Unit = this,
			Suicide = suicide
		};
		OnDie(deathArgs);
		Settings.Die(deathArgs);
		AI.OnDie(deathArgs);

		Stage.Instance.RemoveUnit(this);

		if (Rule.Enemy != null)
		{
			// Truncated reward: 25 × 1.1 = 27.5 awards 27.
			var mojoReward = (int)(Rule.Enemy.MojoReward * Stage.Instance.GeneratedLevel.VikingMojoMultiplier);
			Stage.Instance.AddMojo(mojoReward, this);
		}
	}

	public UnitClass Class { get { return UnitRule != null ? UnitRule.Class : UnitClass.Normal; } }

	/// <summary>
	/// Damage immunity and knockback discard the whole hit, including one-shots and reflected
	/// damage.
	/// </summary>
	public void Hit(HitArgs args)
	{
		if (buffs.IsDamageImmune)
		{
			return;
		}

		if (KnockedBack)
		{
			return;
		}

		var ability = args.Ability;

		// A one-shot kills Normal units outright, skipping DoHit, shield and leech. Other classes
		// take the hit as normal damage.
		if (args.OneShot && Class == UnitClass.Normal)
		{
			Settings.OnHit(args);
			Kill(args.Death, args.Attacker != null ? args.Attacker.UnitRule : null);
		}
		else
		{
			DoHit(args);

			// Ability effects land after the damage but before the death check, so they apply even
			// on a killing hit.
			if (ability != null)
			{
				var abilityRule = ability.Rule;
				if (abilityRule.Effects != null)
				{
					ability.ApplyAbilityEffects(Target);
				}
			}

			// Reflection and the Injured triggers run only when the unit survives the hit.
			if (HitPoints <= 0)
			{
				Kill(args.Death, args.Attacker != null ? args.Attacker.UnitRule : null);
			}
			else
			{
				if (args.TriggerMeleeReflect)
				{
					ReflectMeleeDamage(args);
				}

				if (args.TriggerInjured)
				{
					// The Injured triggers target the attacker's effect target, or NoEffectTarget
					// when there is no attacker, and filter by the attack rule's categories.
					ApplyTriggers(Source, args.Attacker != null ? args.Attacker.Target : NoEffectTarget.Default, UnitEffectTriggerType.Injured, args.AttackRule.Categories);
				}
			}
		}
	}

	/// <summary>
	/// Returns the flat ReflectMeleeDamage to the attacker only for melee hits that have an
	/// attacker.
	/// </summary>
	private void ReflectMeleeDamage(HitArgs args)
	{
		// The reflected hit is of type Reactive and carries no reflect or injured flags, so the two
		// units cannot bounce damage back and forth.
		if (Rule.ReflectMeleeDamage > 0 && args.Attacker != null && args.AttackType == AttackType.Melee)
		{
			args.Attacker.Hit(new HitArgs
			{
				Attacker = this,
				AttackType = AttackType.Reactive,
				Damage = Rule.ReflectMeleeDamage
			});
		}
	}

	/// <summary>
	/// Truncates: 0.25 of 150 heals 37.
	/// </summary>
	public void HealPercent(float percent)
	{
		Heal((int) (percent * MaxHitPoints));
	}

	/// <summary>
	/// Ignores amounts of 0 or less and caps healing at MaxHitPoints. The heal number shows the
	/// real gain, which is 0 at full health.
	/// </summary>
	public void Heal(int amount)
	{
		if (amount > 0)
		{
			var prevHealth = HitPoints;
			HitPoints = Math.Min(MaxHitPoints, HitPoints + amount);
			GameOverlay.Instance.CreateHealNumber(this, HitPoints - prevHealth);
		}
	}

	/// <summary>
	/// Chooses the last texture in list order whose Health threshold is at or above the current
	/// percent, or null if none qualifies. With thresholds [0.66, 0.33], 0.3 picks 0.33 and 0.5
	/// picks 0.66.
	/// </summary>
	private void UpdateTexture()
	{
		var percent = HealthPercent;

		UnitTexture areaTexture = null;

		for (var i = 0; i < UnitRule.Textures.Count; i++)
		{
			var unitTexture = UnitRule.Textures[i];
			if (percent <= unitTexture.Health)
			{
				areaTexture = unitTexture;
			}
		}

		Settings.SetUnitTexture(areaTexture);
	}

	/// <summary>
	/// Does nothing until a stage exists and a rule is assigned; only then does the base update
	/// run.
	/// </summary>
	protected override void Update()
	{
		if (!Stage.HasInstance())
		{
			return;
		}

		if (UnitRule == null)
		{
			return;
		}

		base.Update();

		// A lifetime of 0 means unlimited; otherwise the unit kills itself with BARF as a suicide
		// once that many seconds pass after it was added.
		if (Lifetime > Mathf.Epsilon && Stage.Instance.Time > createTime + Lifetime)
		{
			Kill(Death.BARF, UnitRule, null, true);
		}

		if (Stage.Instance.Time > LastCoverTime + coverPeriod)
		{
			Covered = false;
		}

		if (Rule.Player != null && Rule.Player.MojoPerSecond > 0.0f)
		{
			GenerateMojo();
		}

		if (Rule.Player != null && Rule.Player.GoldPerSecond > 0.0f)
		{
			GenerateGold();
		}
	}

	public float Lifetime { get { return Rule != null ? Rule.Lifetime : 0.0f; } }

	/// <summary>
	/// Pays 25 mojo every 25 / MojoPerSecond seconds; at 5 per second that is 25 every 5 seconds.
	/// Subtracting the interval keeps the leftover time, but at most one payout happens per frame.
	/// Timing uses Time.deltaTime, not stage time.
	/// </summary>
	private void GenerateMojo()
	{
		mojoTime += Time.deltaTime;
		var timeToGenerate = 25.0f / Rule.Player.MojoPerSecond;
		if (mojoTime < timeToGenerate)
		{
			return;
		}

		Stage.Instance.Mojo.UpdateValueAndApparent(25 + Stage.Instance.Mojo.Value);
		mojoTime -= timeToGenerate;
	}

	/// <summary>
	/// Same scheme as GenerateMojo, paying 25 gold into GameProgress.
	/// </summary>
	private void GenerateGold()
	{
		goldTime += Time.deltaTime;
		var timeToGenerate = 25.0f / Rule.Player.GoldPerSecond;
		if (goldTime < timeToGenerate)
		{
			return;
		}

		GameProgress.Instance.Gold.UpdateValueAndApparent(25 + GameProgress.Instance.Gold.Value);
		goldTime -= timeToGenerate;
	}

	/// <summary>
	/// The AI is skipped while frozen, but buffs keep ticking so the freeze itself can expire.
	/// </summary>
	protected override void PausableUpdate()
	{
		if (AI && !Frozen)
		{
			AI.PausableUpdate();
		}

		Buffs.Update(Time.deltaTime);
	}

	public void Lock()
	{
		lockCount++;
	}

	public void UnLock()
	{
		// Never goes below zero, so an extra UnLock has no effect.
		lockCount = Mathf.Clamp(lockCount - 1, 0, int.MaxValue);
	}

	/// <summary>
	/// Records only the renderers that were enabled, so Show restores the previous state rather
	/// than turning on renderers that were already off.
	/// </summary>
	public void Hide()
	{
		var compList = GetComponentsInChildren<Renderer>();

		foreach (var comp in compList)
		{
			if (comp.enabled)
			{
				comp.enabled = false;
				renders.Add(comp);
			}
		}
	}

	/// <summary>
	/// Skips renderers destroyed in the meantime, then forgets the whole list.
	/// </summary>
	public void Show()
	{
		for (var i = 0; i < renders.Count; i++)
		{
			var render = renders[i];
			if (render != null)
			{
				render.enabled = true;
			}
		}
		renders.Clear();
	}

	public void Cover(float period)
	{
		Covered = true;
		LastCoverTime = Stage.Instance.Time;
		coverPeriod = period;
	}

	/// <summary>
	/// Pauses every pausable behaviour in the hierarchy except Unit components, including child
	/// units, so buffs keep ticking. UnFreezeScripts mirrors this.
	/// </summary>
	private void FreezeScripts()
	{
		var components = GetComponentsInChildren<PausableCoroutineBehaviour>();
		foreach (var component in components)
		{
			if (component is Unit)
			{
				continue;
			}
			component.Pause();
		}
	}

	private void UnFreezeScripts()
	{
		var components = GetComponentsInChildren<PausableCoroutineBehaviour>();
		foreach (var component in components)
		{
			if (component is Unit)
			{
				continue;
			}
			component.Resume();
		}
	}

	/// <summary>
	/// Dead units get no new status visuals. Lightning affects only Normal-class units: it pauses
	/// scripts, shows a zapped object on the front layer and hides the renderers.
	/// </summary>
	private void OnStatusEffectApplied(StatusEffectMask statusEffect)
	{
		if (Dead)
		{
			return;
		}

		switch (statusEffect)
		{
			case StatusEffectMask.LightningStroke:
				if (Class == UnitClass.Normal)
				{
					PauseScripts();
					zappedSelection = (GameObject)PoolService.Instantiate(GameConstants.Instance.ZappedSkeletonPrefab);
					if (zappedSelection)
					{
						zappedSelection.transform.position = Transform.position;
						TransformHelper.SetZ(zappedSelection.transform, ZSorter.GetFrontLayerZ(Grid.y));
					}
					Hide();
				}
				break;
			// The ice block is parented to the unit so it follows the unit, and it is shifted by
			// half a UnitThickness on z.
			case StatusEffectMask.Freeze:
				iceBlock = (GameObject)PoolService.Instantiate(GameConstants.Instance.IceBlockPrefab);
				if (iceBlock)
				{
					iceBlock.transform.position = Transform.position;
					iceBlock.transform.parent = Transform;
					TransformHelper.SetZ(iceBlock.transform, iceBlock.transform.position.z -
							GameConstants.Instance.UnitThickness * 0.5f);
				}
				break;
			// A stun interrupts the current ability and flags the animation as stunned.
			case StatusEffectMask.Stun:
				if (AI)
				{
					AI.InterruptAbility();
				}

				if (Settings && Settings.PausableAnimation != null)
				{
					Settings.PausableAnimation.Stunned = true;
				}
				break;
		}
	}

	public float SpawnTime { get; set; }

	public int Level { get; set; }

	public Vector2 ReservedGrid
	{
		get { return reservedGrid; }
		set { reservedGrid = value; }
	}

	public Unit AttachedUnit { get; private set; }

	/// <summary>
	/// Indexes the battle settings by Stars, so a star count outside the table throws. Values below
	/// 1 are logged and replaced with 1.
	/// </summary>
	public float StarDamageMultipler
	{
		get
		{
			var multiplier = Rules.Settings.Battle.StarDamageMultipliers[Stars];

			if (multiplier < 1)
			{
				Log.Error("Unit", "DamageMultiplier cannot be less than 1.", null);
				return 1;
			}
			return multiplier;
		}
	}

	/// <summary>
	/// Feeds MaxHitPoints: Health 101 with multiplier 1.25 gives ceil(126.25) = 127.
	/// </summary>
	public float StarHealthMultipler
	{
		get
		{
			var multiplier = Rules.Settings.Battle.StarHealthMultipliers[Stars];

			if (multiplier < 1)
			{
				Log.Error("Unit", "HealthMultiplier cannot be less than 1.", null);
				return 1;
			}
			return multiplier;
		}
	}

	public int Stars { get; set; }

	/// <summary>
	/// Reverses OnStatusEffectApplied. There is no Dead check, so this cleanup also runs for
	/// statuses removed during death.
	/// </summary>
	private void OnStatusEffectRemoved(StatusEffectMask statusEffect)
	{
		switch (statusEffect)
		{
			case StatusEffectMask.LightningStroke:
				if (Class == UnitClass.Normal)
				{
					ResumeScripts();
					PoolService.Destroy(zappedSelection);
					Show();
				}
				break;
			case StatusEffectMask.Freeze:
				PoolService.Destroy(iceBlock);
				PoolService.Instantiate(GameConstants.Instance.IcingEndEffect,
					new Vector3(Position.x, Position.y, ZSorter.GetFrontLayerZ(Grid.y)), Quaternion.identity);
				break;
			case StatusEffectMask.Stun:
				if (Settings && Settings.PausableAnimation != null)
				{
					Settings.PausableAnimation.Stunned = false;
				}
				break;
		}
	}

	/// <summary>
	/// A float.MaxValue duration keeps the stun until OnUnStun or another expiry removes the buff.
	/// </summary>
	public void OnStun()
	{
		OnStun(float.MaxValue);
	}

	public void OnStun(float duration)
	{
		buffs.ApplyBuff("Stun", duration);
	}

	public void OnUnStun()
	{
		buffs.ExpireBuff("Stun");
	}

	public void OnBuff(float duration)
	{
		buffs.ApplyBuff("Haste", duration);
	}

	/// <summary>
	/// Runs before Settings.Die and AI.OnDie. It undoes freeze and invisibility, releases any
	/// detached item, and kills a live attached unit. It then refreshes the texture, restores
	/// hidden renderers, and removes the unit from the overlay and the pool.
	/// </summary>
	protected virtual void OnDie(DeathArgs args)
	{
		if (buffs.HasStatusEffect(StatusEffectMask.Freeze))
		{
			UnFreezeScripts();
		}

		if (buffs.HasStatusEffect(StatusEffectMask.Invisible))
		{
			RenderUtils.ToggleRenderers(gameObject, true);
		}

		if (detachedItem)
		{
			detachedItem.transform.parent = null;
			detachedItem.SendMessage("OnDropItem", this);
		}

		if (AttachedUnit && !AttachedUnit.dead)
		{
			AttachedUnit.Kill(Death.BARF);
		}

		UpdateTexture();
		Show();

		GameOverlay.Instance.RemoveUnit(this);
		PoolService.Destroy(this);
	}

	public void OnSpawn(float idleTime, bool noSound = false)
	{
		Settings.SetIdleTime(idleTime);
		if (!noSound)
		{
			Settings.PlaySpawnSound();
		}
		Settings.PlaySpawnAnimation();
	}

	/// <summary>
	/// Creates the unit named by the rule's attachment entry as a VikingAI/Viking with this unit's
	/// facing, level and stars. It is parented to the chosen attachment point with its local
	/// transform reset, and records this unit as its carrier.
	/// </summary>
	public void CreateAttachedUnit()
	{
		var unit = UnitRule.AttachedUnit;

		var unitName = unit.Unit;
		var rule = UnitService.GetRule(unitName);
		AttachedUnit = Stage.Instance.CreateUnit<VikingAI, Viking>(rule, Vector2.zero,
				Facing, Level, Stars);

		AttachedUnit.transform.SetParent(GetAttachmentPoint(unit.AttachmentPoint), false);
		AttachedUnit.transform.localPosition = Vector3.zero;
		AttachedUnit.transform.localRotation = Quaternion.identity;
		AttachedUnit.transform.localScale = Vector3.one;

		AttachedUnit.attachedTo = this;
	}

	/// <summary>
	/// Unparents the carried unit while keeping its world position, then casts its DroppedAbility.
	/// AttachedUnit stays set until DetachUnit clears it.
	/// </summary>
	public void DropUnit()
	{
		if (AttachedUnit == null)
		{
			Log.Error("Unit", Rule.Name + ": No unit to drop", this);

			return;
		}

		var transform = AttachedUnit.transform;
		transform.SetParent(null, true);

		var ability = AttachedUnit.AI.GetAbilities().FirstOrDefault(a => a is DroppedAbility);
		if (ability == null)
		{
			Log.Error("Unit", "Failed to find DroppedAbility in " + AttachedUnit.Name, null);
		}
		else
		{
			ability.Cast();
		}
	}

	/// <summary>
	/// Clears the links in both directions without moving or killing the carried unit.
	/// </summary>
	public void DetachUnit()
	{
		if (AttachedUnit != null)
		{
			AttachedUnit.attachedTo = null;
			AttachedUnit = null;
		}
	}
}
