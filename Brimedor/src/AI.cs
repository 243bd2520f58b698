/*
 * Drives a unit's abilities each frame from rule data. CreateAbilitiesFromRules builds one Ability
 * component per registered logic type, plus default movement abilities for enemies that can move,
 * and keeps them all in abilities. AddAbility and RemoveAbility only enable or disable an ability;
 * they never change the list. When no cast is pending, Advance walks the active AI rule's ability
 * names in order and queues the first enabled, ready, valid ability that passes its chance roll.
 * PausableUpdate then casts the queued ability and updates every ability.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TrollsModel.Rules;
using UnityEngine;
using Random = UnityEngine.Random;

// ReSharper disable once CheckNamespace
public class AI : PausableCoroutineBehaviour
{
    /// <summary>
    /// Assigned from outside through the Unit property; most members dereference it without a
    /// check.
    /// </summary>
    [NonSerialized] private Unit unit;
    [NonSerialized] private UnitSettings settings;

    /// <summary>
    /// Set by Cast and cleared in PausableUpdate once the queued ability has cast, so at most one
    /// cast is pending at a time.
    /// </summary>
    private bool castAbility;

    /// <summary>
    /// The ability queued or last cast; InterruptAbility acts on it.
    /// </summary>
    private Ability ability;

    private AbilityArgs args;

    public bool AbilityDisabled;

    /// <summary>
    /// Every ability component made by InitAbility, enabled or disabled, in creation order.
    /// </summary>
    protected readonly List<Ability> abilities = new List<Ability>();

    private string activeAIName = "Default";

    public Unit Unit
    {
        get { return this.unit; }
        set { this.unit = value; }
    }

    public UnitSettings Settings
    {
        get { return this.settings; }
        set { this.settings = value; }
    }

    public bool CastAbility
    {
        get { return this.castAbility; }
        private set { this.castAbility = value; }
    }

    public float GlobalCooldown { get; set; }

    /// <summary>
    /// Logs an error and returns null when the unit or its rule is missing, but returns null
    /// silently when the rule has no AI table.
    /// </summary>
    public AIRule ActiveAI
    {
        get
        {
            if (Unit == null)
            {
                Log.ErrorNullRef("AI", "Unit in AI", this);
                return null;
            }
            if (Unit.Rule == null)
            {
                Log.ErrorNullRef("AI", "Unit.Rule in " + Unit.Name, this);
                return null;
            }
            if (Unit.Rule.AI == null)
            {
                return null;
            }

            return Unit.Rule.AI.TryGetValue(ActiveAIName);
        }
    }

    public string ActiveAIName
    {
        get { return this.activeAIName; }
        // Ignores null or unknown names and keeps the previous value, so "Default" stays active
        // unless a known name is set; it assumes Unit.Rule.AI is set.
        set
        {
            if (value == null || !this.Unit.Rule.AI.ContainsKey(value))
            {
                return;
            }
            this.activeAIName = value;
        }
    }

    protected virtual void Start()
    {
    }

    public IEnumerable<Ability> GetAbilities()
    {
        return this.abilities;
    }

    /// <summary>
    /// Abilities whose logic has no registered type are skipped without a log.
    /// </summary>
    public void CreateAbilitiesFromRules(UnitLevelRule unitLevelRule)
    {
        foreach (var pair in unitLevelRule.Abilities)
        {
            var rule = pair.Value;
            var logic = rule.Logic;

            var type = AbilityLogicRegistry.Get(logic);
            if (type == null)
            {
                continue;
            }

            var ability = InitAbility(type, rule);
            AddAbility(ability);
        }
        // Enemies that are not immovable get the three movement abilities, unless the rule already
        // has one with that name.
        if (Unit.Side == UnitSide.Enemy && !Unit.UnitRule.Immovable)
        {
            AddDefaultAbility("MoveAhead");
            AddDefaultAbility("MoveKnockback");
            AddDefaultAbility("MoveToPoint");
        }
    }

    /// <summary>
    /// A generated rule always passes the chance roll in Advance because Chance is 1.
    /// </summary>
    private void AddDefaultAbility(string abilityName)
    {
        if (this.abilities.All(abilityEntry => abilityEntry.Rule.Name != abilityName))
        {
            var abilityRule = new AbilityRule
                {
                    Name = abilityName,
                    VisualName = "Move",
                    Chance = 1
                };
            if(abilityName == "MoveToPoint")
            {
                abilityRule.Continuous = true;
            }
            AddAbility(InitAbility(AbilityLogicRegistry.Get(abilityName), abilityRule));
        }
    }

    public Ability InitAbility(Type abilityType, AbilityRule abilityRule)
    {
        if (abilityType == null)
        {
            Log.ErrorNullRef("AI","abilityType", this);
            return null;
        }

        // The ability is a component added to this object; it is listed here and still needs
        // AddAbility to be enabled.
        var newAbility = GameObject.AddComponent(abilityType) as Ability;
        if (newAbility == null)
        {
            Log.ErrorNullRef("AI","newAbility", this);
            return null;
        }

        newAbility.Rule = abilityRule;
        newAbility.Unit = this.Unit;

        var visual = this.FindVisual(abilityRule.VisualName);
        if (visual == null)
        {
            // Missing visuals are expected for the movement logics, so the warning is suppressed
            // for them.
            Log.WarnMissingIf(abilityRule.Logic != "MoveAhead" && abilityRule.Logic != "MoveKnockback" && abilityRule.Logic != "MoveToPoint", "AI", "Can't find visual " + abilityRule.VisualName + " for " + abilityRule.Logic, this);
        }
        newAbility.Visual = visual;
        newAbility.Clear();
        if (!this.abilities.Contains(newAbility))
        {
            this.abilities.Add(newAbility);
        }

        return newAbility;
    }

    /// <summary>
    /// Linear search by Tag; an empty name or a null entry met before a match ends the search with
    /// an error and null, even if a later entry would match.
    /// </summary>
    private Visual FindVisual(string visualName)
    {
        var visuals = this.Settings.Visuals;
        foreach (var visual in visuals)
        {
            if (string.IsNullOrEmpty(visualName))
            {
                Log.ErrorNullRef("AI","VisualName", this);
                return null;
            }
            if (visual == null)
            {
                Log.ErrorNullRef("AI", this.Unit.Name + ": visual is missing in Settings",  Settings);
                return null;
            }
            if (visualName.Equals(visual.Tag))
            {
                return visual;
            }
        }
        return null;
    }

    /// <summary>
    /// Enables and resets the ability; the warning fires when an already disabled ability is
    /// re-enabled.
    /// </summary>
    public void AddAbility(Ability newAbility)
    {
        Log.WarnIf(newAbility.Disabled, "AI", this.Unit.Name + ": ability " + newAbility.Rule.Name + " is disabled", this);
        newAbility.Disabled = false;
        newAbility.Clear();
    }

    /// <summary>
    /// Disables without removing from abilities, so the component still gets PausableUpdate and can
    /// be re-enabled by AddAbility.
    /// </summary>
    public void RemoveAbility(Ability newAbility)
    {
        newAbility.Disabled = true;
    }

    /// <summary>
    /// First ability whose rule name matches wins; a miss logs a warning and returns null, and an
    /// empty tag throws.
    /// </summary>
    public Ability GetAbility(string abilityTag)
    {
        if (string.IsNullOrEmpty(abilityTag))
        {
            throw new ArgumentNullException("abilityTag");
        }
        var ability = this.abilities.Find(match => abilityTag.Equals(match.Rule.Name));

        Log.WarnMissingIf(ability == null, "Ability " + abilityTag, "Unit " + this.Unit.Name, this);

        return ability;
    }

    /// <summary>
    /// Runs only when the global cooldown has fully run out and the stage has not paused abilities.
    /// </summary>
    protected virtual void Advance()
    {
        if (this.ActiveAI == null || this.ActiveAI.Abilities == null || !Mathf.Approximately(this.GlobalCooldown, 0f) || Stage.Instance.AbilitiesPaused)
        {
            return;
        }

        // List order is priority: the first name that passes every check is cast and the loop
        // stops.
        for (var i = 0; i < this.ActiveAI.Abilities.Count; i++)
        {
            var abilityName = this.ActiveAI.Abilities[i];

            var found = false;
            Ability ability = null;
            using (var enumerator = this.abilities.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    ability = enumerator.Current;
                    if (ability.Rule.Name == abilityName)
                    {
                        found = true;
                        break;
                    }
                }
            }
            // The enumerator leaves ability on the last element when nothing matches, so it
            // must be reset here.
            ability = found ? ability : null;

            if (ability == null || ability.Disabled)
            {
                continue;
            }
            if (!ability.IsReady)
            {
                continue;
            }
            if (!ability.IsValid())
            {
                continue;
            }

            // Example: Chance 0.3 with a roll of 0.5 skips the ability; with a roll of 0.2 it is
            // cast.
            if (ability.Chance < 1f)
            {
                var rand = Random.value;
                if (ability.Chance < rand)
                {
                    continue;
                }
            }

            Cast(ability);
            break;
        }
    }

    protected void Cast(Ability ability)
    {
        this.Cast(ability, new AbilityArgs());
    }

    /// <summary>
    /// Interrupts the current ability before queuing, so the next PausableUpdate casts the new one.
    /// </summary>
    public void Cast(Ability nextAbility, AbilityArgs nextArgs)
    {
        this.InterruptAbility();
        this.ability = nextAbility;
        this.args = nextArgs;

        this.CastAbility = true;
    }

    public void InterruptAbility()
    {
        this.CastAbility = false;
        // Unity's object comparison treats a destroyed component as false as well as null.
        if (this.ability == false)
        {
            return;
        }
        if (this.ability.FinishedCast)
        {
            return;
        }
        this.ability.Interrupt();
    }

    public virtual void PausableUpdate()
    {
        if (!Stage.HasInstance())
        {
            return;
        }
        if (this.Unit == null)
        {
            return;
        }

        // Counts down by frame time and clamps at zero, e.g. 0.1 minus a 0.25 frame gives 0.
        this.GlobalCooldown = Mathf.Max(this.GlobalCooldown - Time.deltaTime, 0f);
        // New choices are made only during a fight, while the unit is free to act and nothing is
        // queued.
        if (Stage.Instance.Fight && !this.Unit.Locked && !this.Unit.Stunned)
        {
            if (!this.CastAbility)
            {
                this.Advance();
            }
        }
        // A queued cast runs even outside a fight, e.g. one queued directly through the public
        // Cast.
        if (this.CastAbility)
        {
            this.ability.Cast(this.args);
            this.CastAbility = false;
        }

        // Disabled abilities are updated too.
        for (int i = 0; i < this.abilities.Count; i++)
        {
            var ability = this.abilities[i];
            ability.PausableUpdate();
        }
    }

    public virtual void OnDie(DeathArgs args)
    {
        for (var i = 0; i < this.abilities.Count; i++)
        {
            var ability = this.abilities[i];
            ability.OnDie(args);
        }
        // Abilities are notified first, then this component is handed to PoolService.
        PoolService.Destroy(this);
    }

    protected void RemoveNonSlaveAbilities()
    {
        // Iterates a snapshot of the list; abilities are disabled, not removed, so Slave abilities
        // remain the only enabled ones.
        var _abilities = new List<Ability>(this.abilities);
        for (var i = 0; i < _abilities.Count; i++)
        {
            var ability = _abilities[i];
            if (ability.Priority != AbilityPriority.Slave)
            {
                RemoveAbility(ability);
            }
        }
    }
}
