/*
 * Scripts a boss fight as a state machine that enables one phase's abilities at a time and lets
 * the base Advance choose among them. Start looks up each phase ability by tag and disables all
 * non-Slave abilities, so only abilities the state machine enables can be cast. Each state waits
 * for its ability's Used flag, then disables it, enables the next, and moves on: ShowOff, Align,
 * FirstRaid, RaidFar, then Pause. From there, Pause and RaidFar alternate, with a single Enrage
 * detour when health first drops below 75%. At 25% health a heal coroutine starts once and the
 * unit's minimum hit points are set to zero.
 */
using System.Collections;
using UnityEngine;

public class GimpAI : AI
{
    public AbilityDesc LokiAbility;

    public DialogueDesc lokiDialogue;

    public DialogueDesc emmaDialogue;

    private const string RaidCloseTag = "RaidClose";
    private const string RaidFarTag = "RaidFar";
    private const string SwapLaneTag = "SwapLane";
    private const string ShowOffTag = "ShowOff";
    private const string FirstSwapLaneTag = "FirstSwapLane";
    private const string AlignTag = "Align";
    private const string EnrageTag = "Enrage";

    private const int SwapCountNormal = 2;
    private const int SwapCountHard = 1;
    private const float HealHealthPercent = 0.25f;
    private const float EnrageHealthPercent = 0.75f;
    private const int HealAmount = -1;

    /// <summary>
    /// Read directly by Advance; writes go through State so the change time is recorded.
    /// </summary>
    private AIState state;

    private float stateChangedTime;

    private bool healing;
    private bool enraged;

    private int healthEventIndex;
    private int lightningCount;
    private int swapCounter;

    private Ability raidClose;
    private Ability raidFar;
    private Ability swapLane;
    private Ability showOff;
    private Ability firstSwapLane;
    private Ability align;
    private Ability enrage;

    private AIState State
    {
        get { return this.state; }
        set
        {
            this.state = value;
            // Records the stage time of every state change.
            this.stateChangedTime = Stage.Instance.Time;
        }
    }

    protected Viking VikingUnit
    {
        // Direct cast, so a unit that is not a Viking throws InvalidCastException here.
        get { return (Viking)this.Unit; }
    }

    protected override void Start()
    {
        // Each lookup logs a warning and leaves the field null when the unit has no ability of
        // that name.
        this.raidClose = GetAbility(RaidCloseTag);
        this.raidFar = GetAbility(RaidFarTag);
        this.swapLane = GetAbility(SwapLaneTag);
        this.showOff = GetAbility(ShowOffTag);
        this.firstSwapLane = GetAbility(FirstSwapLaneTag);
        this.align = GetAbility(AlignTag);
        this.enrage = GetAbility(EnrageTag);

        // Must run after the lookups; the looked-up abilities stay listed but are disabled until a
        // state enables them.
        RemoveNonSlaveAbilities();

        base.Start();
    }

    protected override void Advance()
    {
        // Triggers once, at or below 25% health; that frame returns without base.Advance, so
        // nothing new is queued.
        if (this.Unit.HealthPercent <= HealHealthPercent && !this.healing)
        {
            this.StartPausableCoroutine(Heal());

            this.VikingUnit.MinimumHitPoints = 0;
            this.healing = true;
            return;
        }

        switch (this.state)
        {
            case AIState.Init:
                AddAbility(this.showOff);
                State = AIState.ShowOff;
                break;

            case AIState.ShowOff:
                if (this.showOff.Used)
                {
                    RemoveAbility(this.showOff);
                    AddAbility(this.align);
                    State = AIState.Align;
                }
                break;

            case AIState.Align:
                if (this.align.Used)
                {
                    RemoveAbility(this.align);
                    AddAbility(this.firstSwapLane);

                    State = AIState.FirstRaid;
                }
                break;

            case AIState.FirstRaid:
                if (this.firstSwapLane.Used)
                {
                    RemoveAbility(this.firstSwapLane);
                    // raidClose stays enabled through RaidFar and Pause until Enrage disables it.
                    AddAbility(this.raidClose);
                    AddAbility(this.raidFar);

                    State = AIState.RaidFar;
                }
                break;

            case AIState.RaidFar:
                if (this.raidFar.Used)
                {
                    RemoveAbility(this.raidFar);
                    AddAbility(this.swapLane);

                    // Reset only when coming from RaidFar; returning from Enrage keeps the count
                    // from before.
                    this.swapCounter = 0;
                    State = AIState.Pause;
                }
                break;

            case AIState.Pause:
                // Enrage takes priority over swap counting and happens once, the first time health
                // is below 75% during Pause.
                if (!this.enraged && this.Unit.HealthPercent < EnrageHealthPercent)
                {
                    this.enraged = true;
                    RemoveAbility(this.swapLane);
                    RemoveAbility(this.raidClose);
                    AddAbility(this.enrage);

                    State = AIState.Enrage;
                    break;
                }

                if (this.swapLane.Used)
                {
                    this.swapCounter++;
                    // Clear follows each counted use, before the next check.
                    this.swapLane.Clear();
                }

                // Example: after the second counted swap, swapCounter is 2, which reaches
                // SwapCountNormal, so the boss goes back to RaidFar.
                var swapCount = SwapCountNormal;
                if (this.swapCounter >= swapCount)
                {
                    RemoveAbility(this.swapLane);
                    AddAbility(this.raidFar);
                    State = AIState.RaidFar;
                }
                break;

            case AIState.Enrage:
                if (this.enrage.Used)
                {
                    RemoveAbility(this.enrage);
                    AddAbility(this.swapLane);
                    AddAbility(this.raidClose);
                    this.swapLane.Clear();

                    State = AIState.Pause;
                }
                break;
        }
        // Runs after the state changes, so abilities enabled this frame can already be chosen.
        base.Advance();
    }

    private IEnumerator Heal()
    {
        // Waits one frame and ends.
        yield return null;
    }

    private enum AIState
    {
        Init,
        ShowOff,
        Align,
        FirstRaid,
        RaidFar,
        Enrage,
        Pause
    }
}
