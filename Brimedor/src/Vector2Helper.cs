using UnityEngine;

/// <summary>
/// Vector2 helpers for the battle field, whose grid cells are centred on whole coordinates.
/// </summary>
public static class Vector2Helper
{
    /// <summary>
    /// The centre of the grid cell holding the position: each coordinate rounded to a whole number.
    /// </summary>
    public static Vector2 ToGrid(this Vector2 position)
    {
        return new Vector2(Mathf.RoundToInt(position.x), Mathf.RoundToInt(position.y));
    }

    /// <summary>
    /// The vector turned anticlockwise by the given degrees.
    /// </summary>
    public static Vector2 Rotate(Vector2 vector, float degrees)
    {
        var radians = degrees * Mathf.Deg2Rad;
        var cos = Mathf.Cos(radians);
        var sin = Mathf.Sin(radians);
        return new Vector2(vector.x * cos - vector.y * sin, vector.x * sin + vector.y * cos);
    }

    /// <summary>
    /// The vector's heading in degrees, measured clockwise from straight up.
    /// </summary>
    public static float GetRotation(Vector2 vector)
    {
        return Mathf.Atan2(vector.x, vector.y) * Mathf.Rad2Deg;
    }

    public static Vector2 Clamp(Vector2 position, Rect rect)
    {
        return new Vector2(Mathf.Clamp(position.x, rect.xMin, rect.xMax), Mathf.Clamp(position.y, rect.yMin, rect.yMax));
    }
}
