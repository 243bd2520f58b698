/*
 * Tracks which grid cells tutorial input may touch. The area is open by default; ShowGridMarker
 * restricts it to one cell, BlockInteractionArea closes it, and HideInteractionArea or Clear
 * reopens it.
 */
using UnityEngine;
public class TutorialPanel : Singleton<TutorialPanel>
{
    private enum InteractionAreaState
    {
        Open,
        Restricted,
        Blocked,
    }

    private InteractionAreaState interactionAreaState;

    private Vector2 SelectedGrid { get; set; }

    public bool InInteractionArea(Vector2 grid)
    {
        switch (this.interactionAreaState)
        {
            case InteractionAreaState.Open:
                return true;
            case InteractionAreaState.Restricted:
                // Rounds the queried position to the nearest cell before comparing, so (2.4, 3.6)
                // matches a selected cell of (2, 4).
                return new Vector2(Mathf.RoundToInt(grid.x), Mathf.RoundToInt(grid.y)).Equals(this.SelectedGrid);
            case InteractionAreaState.Blocked:
                return false;
        }
        return true;
    }

    public void BlockInteractionArea()
    {
        this.interactionAreaState = InteractionAreaState.Blocked;
        this.HideGridMarker();
    }

    private void HideGridMarker()
    {
    }

    public void ShowGridMarker(Vector2 grid)
    {
        this.interactionAreaState = InteractionAreaState.Restricted;
        this.SelectedGrid = grid;
    }

    public void HideInteractionArea()
    {
        this.interactionAreaState = InteractionAreaState.Open;
        this.HideGridMarker();
    }

    public void Clear()
    {
        this.HideInteractionArea();
    }

    public bool InteractionAllowed()
    {
        // A restricted area still counts as allowed here; only Blocked refuses.
        return this.interactionAreaState != InteractionAreaState.Blocked;
    }
}
