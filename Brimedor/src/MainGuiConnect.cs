/*
 * Turns field, background and slot-card input into transitions of the grid state machine and acts
 * on them: selecting a troll and aiming its active ability, placing trolls, casting spells and
 * ultimates, and selling trolls. Start subscribes to the static input and state machine events.
 * Each level start wires the three slot panels, and each level end unwires them and clears the
 * selection. The handlers share the selected troll, the slot panels' selected buttons and the
 * IgnoreRelease, IsDown and IsBackgroundDown flags. OnStateChanged resets selection state whenever
 * the machine leaves TargetAbility, PlaceTroll or TargetSpell, so every FSMService.Go call also
 * runs that cleanup.
 */
using System;
using System.Linq;
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;
using UnityEngine.EventSystems;
using Object = UnityEngine.Object;
using Brimedor;
using Brimedor.StateMachine;

public class MainGuiConnect : PausableSingleton<MainGuiConnect>

{
    /// <summary>
    /// Raised by FireAbility after a troll's ability has fired, with the troll and the corrected
    /// world position; it is not raised when the target lies outside the tutorial interaction area.
    /// </summary>
    public static Action<Troll, Vector2> TrollActiveAbilityFired;

    [SerializeField] private EntitySlotPanel trollSlotPanel;
    [SerializeField] private EntitySlotPanel spellSlotPanel;
    [SerializeField] private EntitySlotPanel ultimateSlotPanel;
    [SerializeField] private GameObject plannedDefensePanel;
    [SerializeField] private ButtonContent plannedDefenseButton;
    
    /// <summary>
    /// Set only through SelectTroll, which also switches the troll's Settings.Select highlight on
    /// and off.
    /// </summary>
    private Troll selectedTroll;

    [Audio]
    [SerializeField] private string placementAudioItemName;

    [Audio]
    [SerializeField] private string failAudioItemName;

    /// <summary>
    /// Handlers compare gridFSM.CurrentState with the StateDesc fields below, but some calls go to
    /// or test states by name strings, so those names and these fields have to denote the same
    /// states.
    /// </summary>
    [SerializeField] private FSMDesc gridFSM;

    [SerializeField] private FSMState playFSM;
    [SerializeField] private StateDesc offState;
    [SerializeField] private StateDesc targetAbility;
    [SerializeField] private StateDesc placeTroll;
    [SerializeField] private StateDesc targetSpell;
    [SerializeField] private StateDesc sellTroll;
    [SerializeField] private StateDesc trollPressed;
    [SerializeField] private StateDesc normal;

    public EntitySlotPanel SpellSlotPanel
    {
        get { return spellSlotPanel; }
    }

    /// <summary>
    /// Set when a press has already started ability targeting on a troll with a targetable ability,
    /// so that the release of that same press is swallowed; the next release or any drag clears it.
    /// </summary>
    private bool ignoreRelease;
    public bool IgnoreRelease
    {
        get { return ignoreRelease; }
        private set { ignoreRelease = value; }
    }

    /// <summary>
    /// True from a field press until a release; a press sets it only in the normal state or while
    /// playFSM is current.
    /// </summary>
    private bool isDown;
    public bool IsDown
    {
        get { return isDown; }
        private set { isDown = value; }
    }

    private bool isBackgroundDown;
    public bool IsBackgroundDown
    {
        get { return isBackgroundDown; }
        private set { isBackgroundDown = value; }
    }

    private UpgradeRule SelectedTrollRule
    {
        get { return trollSlotPanel.SelectedEntityRule; }
    }

    public void Start()
    {
        //enforce subscription
        FieldInput.GridHover += OnGridHover;
        FieldInput.FieldPressed += OnFieldPressed;
        FieldInput.FieldReleased += OnFieldReleased;
        FieldInput.GridDragged += OnGridDragged;
        FieldInput.BackgroundPressed += OnBackgroundPressed;
        FieldInput.BackgroundReleased += OnBackgroundReleased;
        FSMService.AddStateChangedListener(OnStateChanged, gridFSM);
        FSMService.AddFlagChangedListener(OnFlagChanged);
        Stage.LevelStartedEvent += StageOnLevelStartedEvent;
        // Removing before adding keeps at most one copy of this instance's handler on the static
        // event.
        Stage.LevelEndedEvent -= new Action<LevelRule, LevelEndType>(StageOnLevelEndedEvent);
        Stage.LevelEndedEvent += new Action<LevelRule, LevelEndType>(StageOnLevelEndedEvent);
    }

    /// <summary>
    /// Troll card clicks share OnSpellSlotClicked, which picks PlaceTroll for Unit rules, and
    /// ultimates fire on press rather than click; RemoveSlotPanel undoes this wiring at level end,
    /// so each start needs a matching end to avoid doubled handlers.
    /// </summary>
    private void StageOnLevelStartedEvent(LevelRule levelRule)
    {
        trollSlotPanel.EntityClicked+=OnSpellSlotClicked;
        trollSlotPanel.EntityPressed+=OnCardPressed;
        trollSlotPanel.EntityReleased+=OnTrollCardReleased;
        spellSlotPanel.EntityClicked+=OnSpellSlotClicked;
        spellSlotPanel.EntityPressed+=OnCardPressed;
        spellSlotPanel.EntityReleased+=OnSpellCardReleased;
        ultimateSlotPanel.EntityPressed+=OnUltimateSlotClicked;
        
        // In Preplace mode the spell and ultimate panels stay hidden until the planned defense
        // play button is clicked.
        if (Stage.Instance.GeneratedLevel.GameMode==GameMode.Preplace)
        {
            ShowSpellPanel(false);
            plannedDefenseButton.SetListener(OnClickPlayButton);
            plannedDefensePanel.SetActive(true);
        }
        
        // The ultimate panel starts hidden in every mode; in Preplace mode OnClickPlayButton shows
        // it again through ShowSpellPanel(true).
        ultimateSlotPanel.gameObject.SetActive(false);
        
        
    } 

    public void ShowSpellPanel(bool active)
    {
        spellSlotPanel.gameObject.SetActive(active);
        ultimateSlotPanel.gameObject.SetActive(active);
    }

    private void OnClickPlayButton()
    {
        plannedDefensePanel.SetActive(false);
        ShowSpellPanel(true);
        Stage.Instance.StopPlannedDefense();
    }

    private void StageOnLevelEndedEvent(LevelRule levelDesc, LevelEndType levelEndType)
    {
        ClearSelection();
        RemoveSlotPanel(trollSlotPanel);
        RemoveSlotPanel(spellSlotPanel);
        RemoveSlotPanel(ultimateSlotPanel);
        GameOverlay.Instance.HideLevelTitle();
    }

    public void AddSlotPanel(UpgradeType entityType)
    {
        switch (entityType)
        {
            case UpgradeType.Unit:
                break;
            case UpgradeType.Spell:
                break;
            case UpgradeType.Ultimate:
                break;
        }
    }

    /// <summary>
    /// Removes every handler any of the panels can carry; removing a handler that was never added
    /// leaves the event unchanged.
    /// </summary>
    private void RemoveSlotPanel(EntitySlotPanel entitySlotPanel)
    {
        entitySlotPanel.EntityClicked-=OnSpellSlotClicked;
        entitySlotPanel.EntityPressed-=OnCardPressed;
        entitySlotPanel.EntityReleased-=OnTrollCardReleased;
        entitySlotPanel.EntityReleased-=OnSpellCardReleased;
        entitySlotPanel.EntityPressed-=OnUltimateSlotClicked;
    }

    /// <summary>
    /// Hover is handled exactly like a drag.
    /// </summary>
    private void OnGridHover(Vector2 grid)
    {
        OnGridDragged(grid);
    }

    /// <summary>
    /// Only trolls whose active ability is ready can be selected; null logs an error and counts as
    /// not selectable.
    /// </summary>
    private bool IsTrollSelectable(Troll troll)
    {
        if (troll == null)
        {
            Log.ErrorNullRef("Input", "troll", this);
            return false;
        }
        return troll.AI.IsActiveAbilityReady;
    }

    /// <summary>
    /// The ability fires only inside the tutorial interaction area, but the troll is deselected and
    /// the machine returns to normal in every case.
    /// </summary>
    private void FireAbility(Vector2 world)
    {
        if (SelectedTroll != null)
        {
            if (Singleton<TutorialPanel>.Instance.InInteractionArea(world))
            {
                world = CorrectedAbilityPosition(world);
                SelectedTroll.AI.OnAbility(world);
                if (TrollActiveAbilityFired != null) {
                    TrollActiveAbilityFired(SelectedTroll, world);
                }
            }
            SelectTroll(null, true);
        }
        FSMService.Go(gridFSM, normal);
    }

    /// <summary>
    /// Adds 0.5 and drops the fraction from y, rounding a non-negative y to the nearest whole
    /// number: y=2.7 gives 3.2, then 3.0; y=2.3 gives 2.8, then 2.0; x is unchanged.
    /// </summary>
    private Vector2 CorrectedAbilityPosition(Vector2 world)
    {
        world.y += 0.5f;
        var yFraction = world.y%1;
        world = new Vector2(world.x, world.y - yFraction);
        return world;
    }

    /// <summary>
    /// The spell is free when the selected spell button is marked Free; the machine returns to
    /// Normal only when a spell rule was selected, but the button is cleared either way.
    /// </summary>
    private void FireSpell(Vector2 position)
    {
        var selectedSpellRule = SelectedSpellRule;
        if (selectedSpellRule != null)
        {
            Stage.Instance.UseSpell(position, selectedSpellRule, spellSlotPanel.SelectedButton != null && spellSlotPanel.SelectedButton.Free);
            FSMService.Go(gridFSM,"Normal");
        }
        spellSlotPanel.SelectedButton = null;
    }

    private UpgradeRule SelectedSpellRule
    {
        get {
            return spellSlotPanel != null ? spellSlotPanel.SelectedEntityRule : null; }
    }

    public Troll SelectedTroll
    {
        get { return selectedTroll; }
        private set { selectedTroll = value; }
    }

    /// <summary>
    /// While everything is paused the press is ignored completely, and IgnoreRelease is not reset.
    /// </summary>
    private void OnFieldPressed(Vector2 world)
    {
        if (PausableCoroutineBehaviour.PauseAll)
        {
            return;
        }

        IgnoreRelease = false;
        if (gridFSM.CurrentState == normal || playFSM.IsCurrentState)
        {
            IsDown = true;
        }

        // In placement or spell targeting, a press on the field restarts the drag preview for the
        // selected card.
        if (gridFSM.CurrentState == placeTroll && SelectedTrollRule != null)
        {
            Drag.Instance.DragEntity(SelectedTrollRule);
        }

        if (gridFSM.CurrentStateName=="TargetSpell" && SelectedSpellRule!=null)
        {
            Drag.Instance.DragSpell(SelectedSpellRule);
        }

        // Looks up a player troll in the pressed grid cell; a missing registry counts as no troll.
        var matcher = Matchers.CreateGridMatcher(world.ToGrid(), UnitSide.Player, TargetingSelectionType.One);
        Troll troll = Stage.Instance.Registry!=null ? Stage.Instance.Registry.FindTroll(matcher) : null;

        if (troll == null)
            return;
        // In the normal state, pressing a ready troll selects it and enters TargetAbility at once.
        if (gridFSM.CurrentState == normal && IsTrollSelectable(troll))
        {
            SelectTroll(troll, true);
            // For abilities that need a target, the release of this press must not count as the
            // targeting click.
            if (SelectedTrollIsDraggable)
            {
                IgnoreRelease = true;
            }
            if (SelectedTroll != null)
            {
                FSMService.Go(gridFSM, "TargetAbility");
                Drag.Instance.DragSpecialAbility(SelectedTroll.AI.ActiveAbility);
            }
        }
    }

    /// <summary>
    /// Dispatches on the state captured before any transition below, so a transition made in one
    /// branch cannot lead into another branch.
    /// </summary>
    public void OnFieldReleased(Vector2 world)
    {
        IsDown = false;
        
        if (IgnoreRelease)
        {
            IgnoreRelease = false;
            return;
        }

        var currentState = gridFSM.CurrentState;
        Drag.Instance.StopDrag();
        var troll= Stage.Instance.Registry.FindTroll(Matchers.CreateGridMatcher(world.ToGrid(), UnitSide.Player, TargetingSelectionType.One));
        // Also true when both the released cell and the selection are empty.
        bool currentSelectedTroll = troll == SelectedTroll;
        
        if (currentState == trollPressed)
        {
            string trollPressedState = "TrollPressed";

            if (SelectedTroll == null && troll == null)
            {
                Log.ErrorNullRef("Input", trollPressedState + " Both troll at this grid ("+world.ToGrid()+") and selected troll is null",
                    this);
                SelectTroll(null, true);
                FSMService.Go(gridFSM, normal);
                return;
            }
            
            
            // Releasing on the pressed troll starts aiming its ability; releasing elsewhere fires
            // it at the release point.
            if (currentSelectedTroll)
            {
                if (SelectedTroll != null && IsTrollSelectable(SelectedTroll))
                {
                    FSMService.Go(gridFSM, "TargetAbility");
                    Drag.Instance.DragSpecialAbility(SelectedTroll.GetComponent<TrollAI>().ActiveAbility);
                }

            }
            else
            {
                FireAbility(world);
            }

        } else if (currentState == targetAbility)
        {
            // Compares two booleans: with a targetable ability, release on the selected troll
            // cancels and release elsewhere fires there; with a no-target ability, release
            // elsewhere cancels and release on the troll fires.
            if (currentSelectedTroll == SelectedTrollIsDraggable)
            {
                SelectTroll(null, true);
                FSMService.Go(gridFSM, normal);
            }
            else
            {
                FireAbility(world);
            }
        }
        else if (currentState == targetSpell)
        {
            FireSpell(world);
        }
        else if (currentState == normal)
        {
            SelectTroll(troll, true);
            if (SelectedTroll != null)
            {
                if (SelectedTrollIsDraggable)
                {
                    FSMService.Go(gridFSM, targetAbility);
                    Drag.Instance.DragSpecialAbility(SelectedTroll.GetComponent<TrollAI>().ActiveAbility);
                }
                else
                {
                    FireAbility(world);
                }
            }
        }
        else if (currentState == placeTroll)
        {
           
            if (SelectedTrollRule!=null)
            {
                AddTroll(SelectedTrollRule, world.ToGrid());
            }
            else
            {
                Log.ErrorNullRef("Input", "SelectedTrollCardDesc: button: "+(trollSlotPanel.SelectedButton!= null ? trollSlotPanel.SelectedButton.ToString():"null") + ", rule: "+(trollSlotPanel.SelectedEntityRule != null ? trollSlotPanel.SelectedEntityRule.ToString():"null"), this);
            }

        }
        else if (currentState == sellTroll)
        {
            if (troll!=null)
            {
                if (troll.Unsellable)
                    return;

                Stage.Instance.SellTroll(troll);
            }
            FSMService.Go(gridFSM, normal);
        }
    }

    /// <summary>
    /// Walks troll, AI, ability, rule and targeting, returning false at the first missing link
    /// (Unity objects also test false once destroyed); true only when the targeting mode is not
    /// NoTarget.
    /// </summary>
    private bool SelectedTrollIsDraggable
    {
        get
        {
            var troll = SelectedTroll;
            if (!troll) return false;
            var ai = troll.AI;
            if (!ai) return false;
            var ability = ai.ActiveAbility;
            if (!ability) return false;
            var rule = ability.Rule;
            if (rule == null) return false;
            var targeting = rule.Targeting;
            if (targeting == null) return false;
            return targeting.Mode != TargetingType.NoTarget;
        }
    }

    public void OnGridDragged(Vector2 grid)
    {
        // With no troll selected, or one whose ability needs no target, any drag or hover outside
        // the normal state stops the drag and returns to normal.
        if (!SelectedTrollIsDraggable && gridFSM.CurrentState != normal)
        {
            Drag.Instance.StopDrag();
            FSMService.Go(gridFSM, normal);
            return;
        }

        // A drag clears IgnoreRelease, so the release that ends the drag is handled as a targeting
        // release.
        if (IgnoreRelease)
        {
            IgnoreRelease = false;
        }

        // Moving the pointer after pressing a troll turns the press into ability targeting.
        if (gridFSM.CurrentState == trollPressed && SelectedTroll != null)
        {
            FSMService.Go(gridFSM, targetAbility);
            Drag.Instance.DragSpecialAbility(SelectedTroll.GetComponent<TrollAI>().ActiveAbility);
        }
    }

    /// <summary>
    /// Returns true only when a new troll becomes selected. Passing the current troll changes
    /// nothing and returns false. With sendDeselectEvent false, the old troll is dropped without
    /// removing its highlight. A new troll also needs a ready ability and tutorial permission.
    /// </summary>
    public bool SelectTroll(Troll troll, bool sendDeselectEvent)
    {
        if (troll != SelectedTroll)
        {
            if (SelectedTroll!=null)
            {
                if (sendDeselectEvent)
                {
                    SelectedTroll.Settings.Select(false);
                }
                SelectedTroll  = null;
            }
            
            if (troll != null && IsTrollSelectable(troll) && Singleton<TutorialPanel>.Instance.InteractionAllowed())
            {
                SelectedTroll = troll;
                SelectedTroll.Settings.Select(true);
                return true;
            }
        }
        return false;
    }

    private void OnFlagChanged(FlagDesc flag, bool enabled)
    {
    }

    /// <summary>
    /// Cleans up after the state being left: leaving TargetAbility drops the selected troll, and
    /// leaving PlaceTroll or TargetSpell clears the matching card buttons.
    /// </summary>
    private void OnStateChanged(FSMDesc fsm, StateDesc toState)
    {
        if (fsm != gridFSM) { return; }
        var fromState = fsm.PreviousState;
        if (fromState == targetAbility && SelectedTroll != null)
        {
            SelectTroll(null, true);
        }
        if (fromState == placeTroll)
        {
            trollSlotPanel.SelectedButton = null;
        }
        if (fromState == targetSpell)
        {
            spellSlotPanel.SelectedButton = null;
            ultimateSlotPanel.SelectedButton = null;
        }
    }

    /// <summary>
    /// ClearSelection also sends the machine back to Normal.
    /// </summary>
    public void OnBackgroundReleased()
    {
        IsBackgroundDown = false;
        isDown = false;
        ClearSelection();
    }

    private void OnBackgroundPressed()
    {
        IsBackgroundDown = true;
    }

    /// <summary>
    /// Leaving the active mode on pause runs the OnStateChanged cleanup for that mode.
    /// </summary>
    protected override void OnPaused()
    {
        if (!gridFSM.IsInDefaultState)
        {
            FSMService.Go(gridFSM, normal);
        }
    }

    /// <summary>
    /// Going to normal first runs the TargetSpell cleanup; the spell is then cast as not free at
    /// the mouse world position, and only when the mouse is over a valid cell.
    /// </summary>
    private void OnSpellCardReleased(UpgradeRule rule)
    {
        spellSlotPanel.SelectedButton = null;
		ultimateSlotPanel.SelectedButton = null;
        FSMService.Go(gridFSM, normal);
        if (IsSpellValidAtPosition())
        {
            var position = Layout.Instance.MouseToWorld();
            Stage.Instance.UseSpell(position, rule,false);
        }
        IsBackgroundDown = false;
        Drag.Instance.StopDrag();
    }

    /// <summary>
    /// All three must pass: the mouse is inside the layout, its grid cell is inside the stage, and
    /// that cell is inside the tutorial interaction area.
    /// </summary>
    public bool IsSpellValidAtPosition()
    {
        if (!Layout.Instance.ContainsMouse())
        {
            return false;
        }
        Vector2 position = Layout.Instance.MouseToGrid();
        if (!Stage.Instance.Contains(position))
        {
            return false;
        }
        if (!Singleton<TutorialPanel>.Instance.InInteractionArea(position))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Unit cards blocked by unit charges stop the drag and change nothing; spells with no
    /// targeting are cast at once at Vector2.zero and lead to the normal state.
    /// </summary>
    private void OnCardPressed(UpgradeRule rule)
    {
        StateDesc action;

        if (rule.Type == UpgradeType.Unit)
        {
            action = placeTroll;
            if (Stage.Instance.unitCharges!=null && !Stage.Instance.unitCharges.CanUseUnit(rule.Name))
            {
                Drag.Instance.StopDrag();
                return;
            }

            Drag.Instance.DragEntity(rule);
        }
        else
        {
            var spellLevel = SpellService.GetCurrentSpellLevelRule(rule.Name);
            if (spellLevel.Targeting != null)
            {
                action = targetSpell;
                Drag.Instance.DragSpell(rule);
            }
            else
            {
                Stage.Instance.UseSpell(Vector2.zero,rule, false);
                action = normal;
            }
            
        }

        // When the state already matches, IsBackgroundDown is left unchanged.
        if (gridFSM.CurrentState == action)
        {
            return;
        }
        FSMService.Go(gridFSM, action);
        IsBackgroundDown = true;
    }

    /// <summary>
    /// Only ultimate rules act here; they are cast at Vector2.zero without changing state.
    /// </summary>
    private void OnUltimateSlotClicked(UpgradeRule rule)
    {
        if (rule.Type != UpgradeType.Ultimate)
        {
            return;
        }
        Stage.Instance.UseSpell(Vector2.zero,rule, false);
    }

    private void OnSpellSlotClicked(UpgradeRule rule)
    {
        if (rule.Type == UpgradeType.Ultimate)
        {
            return;
        }

        StateDesc action = rule.Type == UpgradeType.Unit ? placeTroll : targetSpell;

        // Clicking the card of the mode already active toggles it off through ClearSelection.
        if (gridFSM.CurrentState == action)
        {
            ClearSelection();
            return;
        }

        if (action == placeTroll && Stage.Instance.unitCharges != null && !Stage.Instance.unitCharges.CanUseUnit(rule.Name))
        {
            return;
        }

        FSMService.Go(gridFSM, action);
        Drag.Instance.DragEntity(rule);
        
    }

    /// <summary>
    /// The checks short-circuit, so Stage.AddTroll runs only for a cell that is inside both the
    /// tutorial area and the stage; the selection is cleared whether placement succeeds or fails.
    /// </summary>
    private void AddTroll(UpgradeRule rule, Vector2 grid)
    {
        var trollIdleTime = Drag.Instance.TrollIdleTime;
        if (Singleton<TutorialPanel>.Instance.InInteractionArea(grid) && Stage.Instance.Contains(grid) && Stage.Instance.AddTroll(rule, grid, idleTime:trollIdleTime))
        {
            Sound.Instance.PlayPlacement();
        }
        else
        {
            Sound.Instance.PlayPlacementFailed();
        }
        ClearSelection();
    }

    /// <summary>
    /// The null and HasInstance checks let this run during teardown, when the drag singleton or
    /// panels may be gone; it always ends in Normal.
    /// </summary>
    private void ClearSelection()
    {
        if (Drag.HasInstance())
        {
            Drag.Instance.StopDrag();
        }
        if (trollSlotPanel!=null)
        {
            trollSlotPanel.SelectedButton = null;
        }
        if (spellSlotPanel!=null)
        {
            spellSlotPanel.SelectedButton = null;
        }
		if (ultimateSlotPanel!=null)
		{
			ultimateSlotPanel.SelectedButton = null;
		}
        FSMService.Go(gridFSM, "Normal");
    }

    /// <summary>
    /// Places only while the state name is PlaceTroll, at the mouse grid cell; IsBackgroundDown is
    /// cleared in every case.
    /// </summary>
    private void OnTrollCardReleased(UpgradeRule rule)
    {
        if (gridFSM.CurrentStateName == "PlaceTroll")
        {
            var grid = Layout.Instance.MouseToGrid();
            AddTroll(rule, grid);
        }
        IsBackgroundDown = false;
    }
}
