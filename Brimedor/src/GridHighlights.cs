/*
 * Shows the grid's column and row highlight bars under the mouse while the grid FSM has the target
 * flag, the mouse is inside the layout and SuppressShowing is false, and hides them otherwise.
 * Which bars appear depends on Drag's DraggedAbilityVisualFlags. Drag clears SuppressShowing each
 * frame and sets it when a dragged unit has no valid cell. The bars are also hidden at start and
 * whenever a level starts or ends.
 */
using TrollsModel.Rules;
using UnityEngine;
using JetBrains.Annotations;
using Brimedor.StateMachine;

public class GridHighlights : Singleton<GridHighlights>
{
    ///////////////////////////////////////////////////////////////////////////////////////////////
    //  Fields

    [SerializeField]
    private FlagDesc    targetFlag;
    [SerializeField]
    private GridHighlight gridColumnHighlight;
    [SerializeField]
    private GridHighlight gridRowHighlight;
    /// <summary>
    /// Written by Drag every frame rather than kept here; while it is true, Update hides both bars.
    /// </summary>
    public bool SuppressShowing;
    [SerializeField]
    private FSMDesc   gridFSM;

    ///////////////////////////////////////////////////////////////////////////////////////////////
    //  Methods

    public void HideHighlights()
    {
        if ( gridColumnHighlight ) gridColumnHighlight.Hide();
        if ( gridRowHighlight ) gridRowHighlight.Hide();
    }

    /// <summary>
    /// The column bar shows only when the flags hold all of HighlightColumn, the row bar all of
    /// HighlightRow.
    /// </summary>
    public void UpdateHighlights( float gridX, float gridY, TargetingFlag targetingFlag  )
    {
        UpdateHighlight( gridColumnHighlight, gridX, gridY, targetingFlag, TargetingFlag.HighlightColumn );
        UpdateHighlight( gridRowHighlight, gridX, gridY, targetingFlag, TargetingFlag.HighlightRow );
    }

    private static void UpdateHighlight( GridHighlight highlight, float gridX, float gridY, TargetingFlag targetingFlag, TargetingFlag barFlag )
    {
        // All bits of barFlag must be present; for example, flags holding only HighlightRow hide
        // the column bar and place the row bar.
        if( ( targetingFlag & barFlag ) == barFlag )
            highlight.Place( gridX, gridY );
        else
            highlight.Hide();
    }

    ///////////////////////////////////////////////////////////////////////////////////////////////
    //  [EventFunction]

    [UsedImplicitly]
    public void Start()
    {
        // Unassigned bars fall back to the shared GridHighlight instances: the row bar to
        // InstanceX and the column bar to InstanceY.
        if ( gridRowHighlight == null ) gridRowHighlight = GridHighlight.InstanceX;
        if ( gridColumnHighlight == null ) gridColumnHighlight = GridHighlight.InstanceY;

        HideHighlights();

        Stage.LevelEndedEvent += (dummy1, dummy2) => HideHighlights();
        Stage.LevelStartedEvent += ( desc ) => HideHighlights();
    }

    private void Update()
    {
        // Without a grid FSM the bars stay hidden.
        if( gridFSM != null && gridFSM.HasFlag(targetFlag) && !SuppressShowing && Singleton<Layout>.Instance.ContainsMouse() )
        {
            var targetingFlags = Drag.Instance.DraggedAbilityVisualFlags;
            Vector2 gridWorld = Singleton<Layout>.Instance.MouseToGrid();
            UpdateHighlights( gridWorld.x, gridWorld.y, targetingFlags );
        } else
        {
            HideHighlights();
        }
    }

    ///////////////////////////////////////////////////////////////////////////////////////////////
}
