/*
 * Turns pointer events on the play field into static events, but only while this object is active
 * and enabled and the configured FSM is in one of inputStateNames. A press or release inside the
 * layout raises FieldPressed or FieldReleased with the world position; outside the layout it
 * raises BackgroundPressed or BackgroundReleased. Between press and release, Update raises
 * GridDragged once each time the pointer enters a new grid cell.
 */
using System;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.EventSystems;
using Brimedor.StateMachine;
using Random = UnityEngine.Random;

public class FieldInput : Singleton<FieldInput>
{
	///////////////////////////////////////////////////////////////////////////////////////////////
	//  Events

    public static event Action<Vector2> FieldPressed;
    public static event Action<Vector2> FieldReleased;
    public static event Action<Vector2> GridDragged;
    public static event Action<Vector2> GridHover;
    public static event Action BackgroundPressed;
    public static event Action BackgroundReleased;

	///////////////////////////////////////////////////////////////////////////////////////////////
	//  Fields

	private bool           pressing;
    /// <summary>
    /// (-1, -1) stands for no drag in progress; a press replaces it with the pressed cell, so that
    /// cell is not reported again as a drag.
    /// </summary>
    private Vector2        lastGridDrag = new Vector2(-1, -1);

    [SerializeField]
	private FSMStates inputStateNames;

	///////////////////////////////////////////////////////////////////////////////////////////////
	//  Methods

	private void Update()
	{
	    if ( !pressing ) { return; }
		if ( !GameObject.activeInHierarchy || !enabled )   { return; }
		if ( !inputStateNames.IsCurrent )   { return; }

        var gridPos = Singleton<Layout>.Instance.MouseToGrid().ToGrid();
        // Only cell changes are sent: moving inside cell (2, 1) sends nothing, and entering (3, 1)
        // sends one GridDragged.
        if ( gridPos.Equals(lastGridDrag) ) { return; }
        lastGridDrag = gridPos;

        if( GridDragged != null ) GridDragged(gridPos);
	}

	public void OnHover(bool isDown)
	{
		if( GridHover != null )
        {
	        // Sends the grid position from MouseToGrid as is, without the ToGrid step that Update
	        // applies.
	        var grid = Singleton<Layout>.Instance.MouseToGrid();
            GridHover(grid);
        }
	}

	public void OnPointerDown( BaseEventData eventData )
	{
		OnPress(true);
	}

	public void OnDrag( BaseEventData eventData )
	{
		OnHover(true);
	}

	public void OnPointerUp( BaseEventData eventData )
	{
		OnPress(false);
	}

	private void OnPress( bool isDown )
	{
		// Set before the guards, so a release clears pressing even when input is off or the FSM is
		// in another state.
		pressing = isDown;

		if ( !GameObject.activeInHierarchy || !enabled )   { return; }
		if ( !inputStateNames.IsCurrent )   { return; }

        if ( Singleton<Layout>.Instance.ContainsMouse() )
        {
            Vector2 mouseWorld = Singleton<Layout>.Instance.MouseToWorld();

            if ( isDown )
            {
                lastGridDrag = mouseWorld.ToGrid();
                if( FieldPressed != null ) FieldPressed(mouseWorld);
            }
            else
            {
                lastGridDrag = new Vector2(-1, -1);
                if( FieldReleased != null ) FieldReleased(mouseWorld);
            }
        }
        else
        {
            if ( isDown ) { if( BackgroundPressed != null ) BackgroundPressed(); }
            else { if( BackgroundReleased != null ) BackgroundReleased(); }
        }
	}

	///////////////////////////////////////////////////////////////////////////////////////////////
}
