/*
 * Extension methods on Unity's Rect for overlap tests, offsetting, clamping inside a bound,
 * anchoring inside another rect, segment tests and random sampling. The screen variants all read
 * ScreenRect, which spans the current Screen size from origin (0,0). Rect is a struct, so every
 * method works on a copy and returns a new value instead of altering the caller's rect.
 */
using System;
using UnityEngine;

public static class RectHelper
{
    /// <summary>
    /// The comparisons are inclusive, so rects that only share an edge count as intersecting. For
    /// example, (0,0,10,10) and (10,0,5,5) intersect.
    /// </summary>
    public static bool IntersectsWith(this Rect rect, Rect other)
    {
        return rect.xMin <= other.xMax && other.xMin <= rect.xMax && rect.yMin <= other.yMax && other.yMin <= rect.yMax;
    }

    /// <summary>
    /// Only the position moves; width and height are kept.
    /// </summary>
    public static Rect Shift(this Rect rect, Vector2 offset)
    {
        return new Rect(rect.x + offset.x, rect.y + offset.y, rect.width, rect.height);
    }

    public static Rect Shift(this Rect rect, float x, float y)
    {
        return new Rect(rect.x + x, rect.y + y, rect.width, rect.height);
    }

    /// <summary>
    /// The minimum edges are clamped first and the maximum edges last. A rect wider than the bound
    /// therefore ends aligned to bound.xMax and sticks out on the left. Example: a width of 20 in a
    /// bound of 0..10 gives x=0, then x=−10.
    /// </summary>
    public static Rect FitToRect(this Rect rect, Rect bound)
    {
        if (rect.x < bound.x)
        {
            rect.x = bound.x;
        }
        if (rect.y < bound.y)
        {
            rect.y = bound.y;
        }
        if (rect.xMax > bound.xMax)
        {
            rect.x = bound.xMax - rect.width;
        }
        if (rect.yMax > bound.yMax)
        {
            rect.y = bound.yMax - rect.height;
        }
        return rect;
    }

    public static Rect FitToScreen(this Rect rect)
    {
        return rect.FitToRect(ScreenRect);
    }

    /// <summary>
    /// Lower anchors align the inner bottom with outerRect.yMax and Upper anchors align with
    /// outerRect.y, which fits a y-down space such as Unity's GUI. Centered axes add half the spare
    /// size: an outer width of 100 and an inner width of 20 give x = outer.x + 40. Any other anchor
    /// value returns innerRect unchanged.
    /// </summary>
    public static Rect Dock(this Rect innerRect, Rect outerRect, TextAnchor anchor)
    {
        switch (anchor)
        {
            case TextAnchor.LowerCenter:
                return new Rect(outerRect.x + (outerRect.width - innerRect.width) * 0.5f, outerRect.yMax - innerRect.height, innerRect.width, innerRect.height);
            case TextAnchor.LowerLeft:
                return new Rect(outerRect.x, outerRect.yMax - innerRect.height, innerRect.width, innerRect.height);
            case TextAnchor.LowerRight:
                return new Rect(outerRect.xMax - innerRect.width, outerRect.yMax - innerRect.height, innerRect.width, innerRect.height);
            case TextAnchor.MiddleCenter:
                return new Rect(outerRect.x + (outerRect.width - innerRect.width) * 0.5f, outerRect.y + (outerRect.height - innerRect.height) * 0.5f, innerRect.width, innerRect.height);
            case TextAnchor.MiddleLeft:
                return new Rect(outerRect.x, outerRect.y + (outerRect.height - innerRect.height) * 0.5f, innerRect.width, innerRect.height);
            case TextAnchor.MiddleRight:
                return new Rect(outerRect.xMax - innerRect.width, outerRect.y + (outerRect.height - innerRect.height) * 0.5f, innerRect.width, innerRect.height);
            case TextAnchor.UpperCenter:
                return new Rect(outerRect.x + (outerRect.width - innerRect.width) * 0.5f, outerRect.y, innerRect.width, innerRect.height);
            case TextAnchor.UpperLeft:
                return new Rect(outerRect.x, outerRect.y, innerRect.width, innerRect.height);
            case TextAnchor.UpperRight:
                return new Rect(outerRect.xMax - innerRect.width, outerRect.y, innerRect.width, innerRect.height);
            default:
                return innerRect;
        }
    }

    public static Rect DockToScreen(this Rect innerRect, TextAnchor anchor)
    {
        return innerRect.Dock(ScreenRect, anchor);
    }

    /// <summary>
    /// The rect is rebuilt on every read, so it follows resolution changes.
    /// </summary>
    private static Rect ScreenRect
    {
        get
        {
            return new Rect(0f, 0f, Screen.width, Screen.height);
        }
    }

    /// <summary>
    /// Passes false so no intersection point is requested, and the output is discarded.
    /// </summary>
    public static bool Linecast(this Rect rect, Range range)
    {
        Vector2 useless;
        return CohenSutherland.Linecast(rect, range.Start, range.End, false, out useless);
    }

    /// <summary>
    /// Passes true so the intersection point is written to point.
    /// </summary>
    public static bool Linecast(this Rect rect, Range range, out Vector2 point)
    {
        return CohenSutherland.Linecast(rect, range.Start, range.End, true, out point);
    }

    /// <summary>
    /// Unity's float Random.Range includes both ends and uses the shared global random state.
    /// </summary>
    public static Vector2 RandomValue(this Rect field)
    {
        return new Vector2(UnityEngine.Random.Range(field.xMin, field.xMax), UnityEngine.Random.Range(field.yMin, field.yMax));
    }
}
