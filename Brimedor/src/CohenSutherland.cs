using UnityEngine;

/// <summary>
/// Cohen-Sutherland line clipping against a Rect.
/// </summary>
public static class CohenSutherland
{
    private const int Inside = 0;
    private const int Left = 1;
    private const int Right = 2;
    private const int Bottom = 4;
    private const int Top = 8;

    private static int OutCode(Rect rect, Vector2 point)
    {
        var code = Inside;
        if (point.x < rect.xMin) code |= Left;
        else if (point.x > rect.xMax) code |= Right;
        if (point.y < rect.yMin) code |= Bottom;
        else if (point.y > rect.yMax) code |= Top;
        return code;
    }

    /// <summary>
    /// Whether the segment from start to end touches the rect. When findPoint is set, point is the
    /// first point of the segment inside the rect, seen from start; otherwise it is zero.
    /// </summary>
    public static bool Linecast(Rect rect, Vector2 start, Vector2 end, bool findPoint, out Vector2 point)
    {
        point = Vector2.zero;
        var codeStart = OutCode(rect, start);
        var codeEnd = OutCode(rect, end);
        while (true)
        {
            if ((codeStart | codeEnd) == Inside)
            {
                if (findPoint)
                {
                    point = start;
                }
                return true;
            }
            if ((codeStart & codeEnd) != Inside)
            {
                return false;
            }

            // Moves the end that lies outside onto the edge it crosses, then tests again.
            var outside = codeStart != Inside ? codeStart : codeEnd;
            Vector2 clipped;
            if ((outside & Top) != 0)
            {
                clipped = new Vector2(start.x + (end.x - start.x) * (rect.yMax - start.y) / (end.y - start.y), rect.yMax);
            }
            else if ((outside & Bottom) != 0)
            {
                clipped = new Vector2(start.x + (end.x - start.x) * (rect.yMin - start.y) / (end.y - start.y), rect.yMin);
            }
            else if ((outside & Right) != 0)
            {
                clipped = new Vector2(rect.xMax, start.y + (end.y - start.y) * (rect.xMax - start.x) / (end.x - start.x));
            }
            else
            {
                clipped = new Vector2(rect.xMin, start.y + (end.y - start.y) * (rect.xMin - start.x) / (end.x - start.x));
            }

            if (outside == codeStart)
            {
                start = clipped;
                codeStart = OutCode(rect, start);
            }
            else
            {
                end = clipped;
                codeEnd = OutCode(rect, end);
            }
        }
    }
}
