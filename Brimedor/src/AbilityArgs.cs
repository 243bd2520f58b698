using UnityEngine;

/// <summary>
/// What a cast is aimed at and how far along it is. Grid and Position are both carried; an ability
/// reads Position only when UsePosition is set. State lets a multi-step ability keep its step
/// across the cast.
/// </summary>
public class AbilityArgs
{
    public Vector2 Grid;

    public Vector2 Position;

    public bool UsePosition;

    public int Index;

    public int State;

    public float Height;

    public float Duration;
}
