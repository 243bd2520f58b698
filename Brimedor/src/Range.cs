using UnityEngine;

/// <summary>
/// A segment on the field from Start to End, for testing it against rectangles.
/// </summary>
public class Range
{
    public Range(Vector2 start, Vector2 end)
    {
        Start = start;
        End = end;
    }

    public Vector2 Start { get; private set; }

    public Vector2 End { get; private set; }
}
