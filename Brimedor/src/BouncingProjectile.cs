/*
 * Moves a projectile along a parabolic lob from a start point to a target point, applies its
 * rule's effects to the enemies where it lands, and then bounces toward another enemy until its
 * bounces run out. Initialize resets the per-flight state and builds two matchers: an area matcher
 * for hits at the landing point and a range matcher that picks the next bounce target. Each
 * PausableUpdate advances the arc through MoveLobbing. When MoveLobbing reports a landing, enemies
 * under the area matcher are hit, and MaybeBounce either retargets through Bounce or ends the
 * flight through OnEndAchieved. unitsHit is kept across bounces, so a unit receives Rule.Effects
 * at most once per flight.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using TrollsModel;
using TrollsModel.Rules;
using Brimedor;

public class BouncingProjectile : Projectile
{
    public Transform Model;
    public float MaxHeight;
    public float MoveTime;
    public Facing MoveFacing;
    public float Offset;

    Unit Attacker { get; set; }
    ProjectileRule Rule { get; set; }

    Vector2 From { get; set; }
    Vector2 To { get; set; }

    Vector3 localPosition;
    float time;
    int bouncesLeft;

    readonly List<Unit> unitsHit = new List<Unit>();

    public Action Destroyed;

    /// <summary>
    /// Shared counter that gives each instance its own sortOrder in Awake; GetZ passes that value
    /// to ZSorter along with the grid row.
    /// </summary>
    static int gSortOrder;
    int sortOrder;

    float initY;

    Vector2 initPosition;
    Vector3 initModelPosition;

    IUnitMatcher unitMatcher;
    SquareUnitMatcher bounceMatcher;

    [SerializeField]
    EntityShadow shadow;

    public EntityShadow Shadow
    {
        get { return shadow; }
        set { shadow = value; }
    }

    public void Awake()
    {
        sortOrder = gSortOrder++;

        // Captured once so that Initialize can put the model back at its resting offset after an
        // earlier arc has lifted it.
        if(Model != null) initModelPosition = Model.localPosition;
    }

    public override void Initialize(IEffectSource caster, IEffectTarget effectTarget, ApplySpawnRule spawn, int rowShift)
    {
        Side = caster.Side;
        EnemySide = caster.EnemySide;

        Rule = spawn.Projectile;

        if(caster.Unit != null)
        {
            Attacker = caster.Unit;
            DamageBonus = caster.Unit.DamageBonus;
            CriticalChance = caster.Unit.CriticalChance;
        }
        else
        {
            Attacker = null;
            DamageBonus = 0;
            CriticalChance = 0;
        }
        MoveFacing = spawn.Facing;
        // Built once Side, DamageBonus, CriticalChance and MoveFacing are set, so the effect
        // source carries this call's values.
        source = new ProjectileEffectSource(this, Side, DamageBonus, CriticalChance, MoveFacing, caster.StarDamageMultiplier);

        To = effectTarget.Position;

        unitsHit.Clear();

        localPosition = Vector3.zero;
        time = 0;
        // MaybeBounce decrements before testing. With Bounces = 1 the first landing ends the
        // flight, and with Bounces = 3 there are two retargets after the first landing.
        bouncesLeft = Rule.Bounces;
        initY = 0;
        initPosition = Vector2.zero;

        if(Model)
        {
            Model.localPosition = initModelPosition;
        }

        // Launches from the attacker's projectile point horizontally but keeps this projectile's
        // own row (y).
        if(Attacker && Attacker.ProjectilePoint)
        {
            initPosition = Transform.position;
            Position = new Vector2(Attacker.ProjectilePoint.position.x, initPosition.y);
        }

        initY = Position.y;
        From = Transform.position;

        // Built at the launch position; PausableUpdate moves it to the current Position with
        // MoveTo before each query.
        unitMatcher = Matchers.CreateAreaMatcher(Source, Position, Rule.Targeting.Width, Rule.Targeting.Height, EnemySide, Rule.Targeting.Selection);

        // Bounce targets are searched from 0 behind to 10 in front, and the closest match is
        // chosen.
        TargetingRule bounceRule = new TargetingRule()
        {
            BackRange = 0,
            FrontRange = 10
        };

        bounceMatcher = Matchers.CreateRangeMatcher(Source, bounceRule, EnemySide, TargetingSelectionType.Closest);
        From = Position;
        var distance = (To - From).magnitude;

        // Flight time follows distance over speed, with LobbingMinTime as a floor. For example,
        // distance 6 at Speed 3 gives 2 seconds, unless LobbingMinTime is larger.
        MoveTime = Mathf.Max(distance / Rule.Speed, GameConstants.Instance.LobbingMinTime);
        MaxHeight = GameConstants.Instance.LobbingHeight;

        if(Model)
        {
            localPosition = Model.localPosition;
        }
    }

    void Bounce()
    {
        // Both matchers skip units already hit, so a bounce neither picks them as its next target
        // nor damages them again.
        unitMatcher.Ignore(unitsHit);
        bounceMatcher.Ignore(unitsHit);

        From = Position;

        Unit bounceTo;

        // An enemy side of Player searches trolls; any other enemy side searches vikings.
        if(EnemySide == UnitSide.Player)
        {
            bounceTo = Stage.Instance.Registry.FindLeftmostTroll(bounceMatcher);
        }
        else
        {
            bounceTo = Stage.Instance.Registry.FindLeftmostViking(bounceMatcher);
        }

        // With no target found, the projectile lobs 2 units to the right of where it landed.
        To = bounceTo != null ? bounceTo.Position : From + Vector2.right * 2;

        var distance = (To - From).magnitude;

        MoveTime = Mathf.Max(distance / Rule.Speed, GameConstants.Instance.LobbingMinTime);
        MaxHeight = GameConstants.Instance.LobbingHeight;

        time = 0;
    }

    protected override float GetZ(float gridX, float gridY)
	{
		return ZSorter.GetZ(gridY, 1f, sortOrder);
	}

	protected override void PausableUpdate()
	{
		Facing = MoveFacing;

	    // A nonzero Offset eases the row toward initY - Offset each frame by a fraction of
	    // deltaTime * 2.
	    if(Mathf.Abs(Offset) > Mathf.Epsilon)
		{
			var lerpY = Mathf.Lerp (Position.y, initY - Offset, Time.deltaTime * 2);
			Position = new Vector2(Position.x, lerpY);
		}

	    bool reachedEndOrFoundEnemy = MoveLobbing ();
	    if(!reachedEndOrFoundEnemy)
	    {
	        return;
	    }

	    // The area matcher is moved to the landing point before querying. If nobody is there, the
	    // projectile keeps going until MoveLobbing's own timeout handles the landing.
	    unitMatcher.MoveTo (Position);
		var enemies = Stage.Instance.Registry.FindUnits (unitMatcher).ToList();
	    if(enemies.Count <= 0)
	    {
	        return;
	    }

	    HitEnemies (enemies);
	    MaybeBounce();
	}

	void MaybeBounce()
	{
	    bouncesLeft--;

	    if(bouncesLeft > 0)
	    {
	        //We have bounces left. Start moving towards a new enemy.
	        Bounce();
	    }
	    else
	    {
	        //This was the last bounce.
	        OnEndAchieved();
	    }
	}

	bool MoveLobbing()
	{
		var lobbyTime = time/MoveTime;
		// Parabola that is 0 at t = 0 and t = 1 and peaks at MaxHeight when t = 0.5. For example,
		// MaxHeight 2 and t = 0.25 give 4 * 2 * (0.25 - 0.0625) = 1.5.
		var addY = 4 * MaxHeight * (lobbyTime - (lobbyTime * lobbyTime));

		if(Model)
		{
			Model.localPosition = localPosition + Vector3.up * addY;
		}

		// Vector3.Lerp clamps t to 1, so the ground position stays at To once time passes
		// MoveTime.
		Position = Vector3.Lerp (From, To, lobbyTime);

		// A hit check is allowed only while the model is below 0.5 height. Once something has been
		// hit, only the descending half qualifies, so the spot just bounced from is not checked
		// right after takeoff.
		bool reachedEnd = addY < .5f && (unitsHit.Count == 0 || lobbyTime > .5f); 

		time += Time.deltaTime;

		// When time runs out, OnBounce effects fire at the landing point and a bounce is consumed
		// even if nobody was hit. With none left, OnEndAchieved has already run, so returning
		// false stops PausableUpdate from hitting anything.
		if(time > MoveTime)
		{
            if (Rule.OnBounce != null)
            {
                GameEffects.Instance.ApplyEffects (Source, new PositionEffectTarget (Position), Rule.OnBounce);
            }

			MaybeBounce();

			if(bouncesLeft <= 0)
			{
				return false;
			}
		}

		return reachedEnd;
	}

	void HitEnemies(List<Unit> enemies)
	{
		for (int i = 0; i < enemies.Count; i++) 
		{
			// Skips units already hit earlier in this flight, so each unit receives Rule.Effects
			// at most once per flight.
			if(unitsHit.Contains (enemies[i]))
			{
				continue;
			}

			GameEffects.Instance.ApplyEffects (Source, enemies[i].Target, Rule.Effects);

			unitsHit.Add (enemies[i]);
		}
	}

    void OnEndAchieved()
    {
        // The projectile is removed through the stage before Destroyed is raised.
        Stage.Instance.DestroyProjectile(this);

        if (Destroyed != null)
        {
            Destroyed();
        }
    }
}
