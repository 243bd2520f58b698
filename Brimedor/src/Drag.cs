/*
 * Tracks the single thing being dragged onto the battlefield (a unit, a spell or a unit's special
 * ability) together with a preview object, fx, that follows the mouse. Each Drag method first
 * releases any previous preview through ClearDraggedObject, then fills the rule fields and creates
 * the new preview. Each frame, Update drops the drag once the grid FSM loses dragTrollFlag, then
 * moves and tints the preview by whether the current cell is valid. GridHighlights reads
 * DraggedAbilityVisualFlags and SuppressShowing, which this class resets each frame and sets again
 * for invalid unit targets.
 */
using System;
using System.Linq;
using JetBrains.Annotations;
using Brimedor;
using Brimedor.StateMachine;
using TrollsModel.Rules;
using UnityEngine;

////////////////////////////////////////////////////////////////////////////////////////////////////
// Drag

public class Drag : Singleton<Drag>
{
    ///////////////////////////////////////////////////////////////////////////////////////////////
    //  Fields

    [SerializeField]
    private FSMDesc gridFSM;
    [SerializeField]
    private FlagDesc dragTrollFlag;

    /// <summary>
    /// Non-null only when fx is a pooled unit; ClearDraggedObject relies on it to choose the unit
    /// pool over the visual-effect pool.
    /// </summary>
    private UnitRule        unitRule;
    private SpellLevelRule  draggedSpell;
    private UpgradeRule     upgradeRule;
    private Ability         draggedSpecialAbility; // The spell or special ability that is being dragged along with the troll
    private GameObject      fx;
    /// <summary>
    /// Idle animation state of a unit preview, or null for spells and effect previews.
    /// </summary>
    private AnimationState  trollIdle;

    [SerializeField]
    private FieldInput      backgroundPanel;


    ///////////////////////////////////////////////////////////////////////////////////////////////
    //  Properties & Indexers

    [PublicAPI]
    public float TrollIdleTime => trollIdle ? trollIdle.normalizedTime : -1;

    /// <summary>
    /// Order matters: special ability first, then a spell upgrade's current level, then the dragged
    /// spell; None when none applies.
    /// </summary>
    public TargetingFlag DraggedAbilityVisualFlags
    {
        get
        {
            if ( draggedSpecialAbility != null ) return draggedSpecialAbility.VisualFlags;
            if ( upgradeRule != null && upgradeRule.Type == UpgradeType.Spell )
            {
                // The spell level is looked up again on each read, so it follows a level change
                // mid-drag, while draggedSpell keeps the level found when the drag began.
                var spellRule = SpellService.GetCurrentSpellLevelRule(upgradeRule.UpgradedEntityName);
                if ( spellRule != null && spellRule.Targeting != null ) return spellRule.Targeting.VisualFlags;
            }
            if ( draggedSpell != null && draggedSpell.Targeting != null ) return draggedSpell.Targeting.VisualFlags;
            return TargetingFlag.None;
        }
    }

    ///////////////////////////////////////////////////////////////////////////////////////////////
    //  Methods

    public void DragSpecialAbility( Ability specialAbility )
    {
        if ( specialAbility == null )
        {
            Log.ErrorNullRef("Input.Drag", "specialAbility", this);
            return;
        }

        // Dragging the same ability again keeps the current preview instead of rebuilding it.
        if ( draggedSpecialAbility == specialAbility )
        {
            return;
        }

        ClearDraggedObject();

        // Stored before the rule check, so a null rule still leaves the ability recorded, with no
        // preview.
        draggedSpecialAbility = specialAbility;
        var abilityRule = specialAbility.Rule;
        if ( abilityRule == null )
        {
            Log.ErrorNullRef("Input.Drag", "abilityRule", this);
            return;
        }

        // Abilities with a targeting effect preview that effect, decolored, at the ability's
        // position, and unitRule is cleared so the preview is later returned as a visual effect.
        // Otherwise the preview is a pooled copy of the ability's unit, and unitRule is set so it
        // goes back to the unit pool.
        if ( abilityRule.Targeting != null && abilityRule.Targeting.Fx != null )
        {
            var visualPrefab = EffectRegistry.FindByName(abilityRule.Targeting.Fx.Visual);
            fx = PoolService.GetVisualEffect(visualPrefab, null, specialAbility.transform.position).GameObject;
            RenderUtils.SetDecolor(fx, 1);

            unitRule = null;
        }
        else
        {
            unitRule = specialAbility.Unit.UnitRule;
            var unitSettings = PoolService.Get(unitRule);
            fx = unitSettings.GameObject;
        }
    }

    public void DragSpell( UpgradeRule rule )
    {
        // Reference equality: picking the same rule twice keeps the current drag.
        if ( upgradeRule == rule ) return;

        ClearDraggedObject();
        upgradeRule = rule;
        draggedSpell = SpellService.GetCurrentSpellLevelRule(rule.UpgradedEntityName);
        // On a missing level rule the drag stays cleared except for upgradeRule.
        if ( draggedSpell == null ) { Log.Error("Input.Drag", rule + ".Prefab is empty, cannot add spell."); return; }

        var spellFx = draggedSpell.Targeting != null ? draggedSpell.Targeting.Fx : null;
        // A spell without a targeting effect has no preview, yet DraggedSpell stays set, so Update
        // still runs UpdateDraggedSpell for it.
        if ( spellFx == null ) return;

        fx = GameEffects.Instance.CreateVisual(null, null, spellFx);
    }

    public void DragEntity( UpgradeRule rule )
    {
        if ( rule.Type == UpgradeType.Unit )
        {
            DragTroll(rule);
        }
        else if ( rule.Type == UpgradeType.Spell )
        {
            DragSpell(rule);
        }
        else
        {
            Log.Error("Input.Drag", rule + " cannot be dragged.", this);
        }
    }

    private void DragTroll( UpgradeRule rule )
    {
        if ( upgradeRule == rule ) return;
        // When unit charges exist and refuse the unit, the call returns before clearing, so any
        // earlier drag goes on.
        if ( Stage.Instance.unitCharges != null && !Stage.Instance.unitCharges.CanUseUnit(rule.Name) ) return;

        ClearDraggedObject();

        upgradeRule = rule;
        unitRule = UnitService.GetRule(rule);

        if ( unitRule != null )
        {
            // The preview spawns at the mouse's grid position on the front layer, with its
            // material effect set to white.
            var gridPosition = Singleton<Layout>.Instance.MouseToGrid();
            var grid = new Vector3(gridPosition.x, gridPosition.y, ZSorter.GetFrontZ());
            var unitSettings = PoolService.Get(unitRule, null, grid);

            unitSettings.MaterialEffect.SetValues(Color.white, 0, 1);

            fx = unitSettings.GameObject;
            trollIdle = AssetHelper.GetIdleState(fx);
            // Moves the new preview at once to where the per-frame update would place it.
            UpdateTrollPosition();
        }
        else { Log.Error("Input.Drag", rule + ".Prefab is empty, cannot add unit."); }
    }

    private void ClearDraggedObject()
    {
        // Unity's bool check on fx is false for null and for destroyed objects, so a destroyed
        // preview is not returned to a pool.
        if ( fx )
        {
            // The pool is chosen by what made the preview: the unit pool when unitRule is set,
            // otherwise the visual-effect pool, and plain destruction for objects without a
            // VisualEffect.
            if ( unitRule != null )
            {
                PoolService.Put(unitRule, fx.GetComponent<UnitSettings>());
            }
            else
            {
                var visualEffect = fx.GetComponent<VisualEffect>();
                if ( visualEffect != null ) PoolService.PutVisual(visualEffect);
                else PoolService.Destroy(fx);
            }
            fx = null;
        }

        // All drag state is reset even when there was no preview, so the next Drag call's
        // same-rule check compares against null.
        trollIdle = null;
        upgradeRule = null;
        draggedSpecialAbility = null;
        DraggedSpell = null;
        unitRule = null;
    }

    ///////////////////////////////////////////////////////////////////////////////////////////////
    //  [EventFunction]

    public void StopDrag() { ClearDraggedObject(); }

    [UsedImplicitly]
    private void Update()
    {
        // The grid FSM's flag governs the drag, so once it is gone any leftover drag is cleared
        // before this frame's update. SuppressShowing is reset every frame and is turned on again
        // only by UpdateDraggedTroll for an invalid target.
        if ( (fx != null || upgradeRule != null || draggedSpecialAbility != null) && !gridFSM.HasFlag(dragTrollFlag) ) ClearDraggedObject();
        if ( GridHighlights.HasInstance() ) GridHighlights.Instance.SuppressShowing = false;

        // Special abilities and unit rules take the unit path; spell drags use the spell path only
        // when a spell level rule is set.
        if ( draggedSpecialAbility != null || (upgradeRule != null && upgradeRule.Type == UpgradeType.Unit) )
            UpdateDraggedTroll();
        else if ( DraggedSpell != null )
            UpdateDraggedSpell();
    }

    private void UpdateDraggedSpell()
    {
        var isSpellValidAtPosition = MainGuiConnect.Instance.IsSpellValidAtPosition();
        // Without targeting the flags are None, so the preview follows the mouse freely on the
        // row's back layer.
        TargetingFlag spellTargetingFlags = DraggedSpell.Targeting != null ? DraggedSpell.Targeting.VisualFlags : TargetingFlag.None;
        var gridCoord = MouseTargetingToWorld( spellTargetingFlags );
        if ( fx != null ) SetFXPosition( gridCoord );
        if ( fx != null )
        {
            // Valid positions show the effect in white, invalid ones in black.
            if ( isSpellValidAtPosition )
            {
                RenderUtils.SetColor(fx, Color.white);
                RenderUtils.SetDecolor(fx, 1);
            }
            else
            {
                RenderUtils.SetColor(fx, Color.black);
                RenderUtils.SetDecolor(fx, 1);
            }
        }
        RenderUtils.ToggleRenderers(fx, true);
    }

    private void UpdateDraggedTroll()
    {
        bool isValidTarget = ValidTargetForTroll;
        // Units without an ability use the Ground flags.
        TargetingFlag specialAbilityTargetingFlags = draggedSpecialAbility != null ? draggedSpecialAbility.VisualFlags : TargetingFlag.Ground;
        Vector3 gridCoord = MouseTargetingToWorld( specialAbilityTargetingFlags );
        // On a valid cell the preview moves and is shown in white. On an invalid one it turns red,
        // still follows the mouse by the same flags, and the grid highlights are suppressed for
        // this frame.
        if ( isValidTarget )
        {
            if (fx != null)
            {
                SetFXPosition( gridCoord );
                RenderUtils.SetColor( fx, Color.white );
                RenderUtils.SetDecolor( fx, 1 );
            }
        }
        else
        {
            if ( fx != null )
            {
                RenderUtils.SetColor(fx, Color.red);
                RenderUtils.SetDecolor(fx, 1);
            }
            UpdateTrollPosition();
            if ( GridHighlights.HasInstance() ) GridHighlights.Instance.SuppressShowing = true;
        }
        RenderUtils.ToggleRenderers(fx, true);
    }

    private bool ValidTargetForTroll
    {
        get
        {
            // Checks run in order: the mouse is inside the layout, the cell is inside the stage,
            // the cell is inside the tutorial's interaction area, and then either the ability's
            // own validity or, for plain units, that the cell is not reserved.
            if ( !Singleton<Layout>.Instance.ContainsMouse() ) return false;

            var grid = Singleton<Layout>.Instance.MouseToGrid();
            if ( !Stage.Instance.Contains(grid) ) return false;
            if ( !Singleton<TutorialPanel>.Instance.InInteractionArea(grid) ) return false;

            if ( draggedSpecialAbility != null ) return draggedSpecialAbility.IsValid( new AbilityArgs { Grid = grid,} );
            return !Stage.Instance.Registry.IsReserved(grid);
        }
    }

    public SpellLevelRule   DraggedSpell   { get { return draggedSpell;   } set { draggedSpell = value; } }

    /// <summary>
    /// Keeps the free mouse position unless flags snap it; LaneLock overrides x to 0 and y to
    /// the row. Left moves it to the front layer.
    /// </summary>
    private static Vector3 MouseTargetingToWorld( TargetingFlag flags )
    {
        // Example: if ToGrid maps a mouse at (3.4, 1.7) to (3, 1), RowLock gives (3.4, 1) and
        // LaneLock gives (0, 1), both at the back-layer z of row 1 unless Front is set. LaneLock
        // is applied after the column and row locks, so it wins over ColumnLock.
        var mouseCoord = Singleton<Layout>.Instance.MouseToWorld();
        var gridCoord = mouseCoord.ToGrid();
        Vector3 result = new Vector3(mouseCoord.x, mouseCoord.y, ZSorter.GetBackLayerZ(gridCoord.y));
        if ( (flags & TargetingFlag.ColumnLock) == TargetingFlag.ColumnLock ) result.x = gridCoord.x;
        if ( (flags & TargetingFlag.RowLock) == TargetingFlag.RowLock ) result.y = gridCoord.y;
        if ( (flags & TargetingFlag.LaneLock) == TargetingFlag.LaneLock )
        {
            result.x = 0;
            result.y = gridCoord.y;
        }
        if ( (flags & TargetingFlag.Front) == TargetingFlag.Front ) result.z = ZSorter.GetFrontZ();
        return result;
    }

    private void UpdateTrollPosition()
    {
        TargetingFlag specialAbilityTargetingFlags = draggedSpecialAbility != null ? draggedSpecialAbility.VisualFlags : TargetingFlag.Ground;

        if ( fx != null ) SetFXPosition( MouseTargetingToWorld(specialAbilityTargetingFlags) );
    }

    private void SetFXPosition(Vector3 pos)
    {
        // The depth goes to the transform and, cast to int, to any BaseVisualEffect (for example,
        // -3.7 becomes -3); the position is then assigned with z set to 0.
        fx.transform.SetZ(pos.z);
        var ve = fx.GetComponent<BaseVisualEffect>();
        if (ve != null) ve.SetZ((int)pos.z);
        pos.z = 0;
        fx.transform.position = pos;
    }
}
