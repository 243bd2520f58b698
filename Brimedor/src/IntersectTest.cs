/*
 * Each frame this builds a 1x1 rectangle centred on this object, linecasts from Start to End
 * against it, and moves Result to the cut point.
 */
using UnityEngine;

public class IntersectTest : MonoBehaviour
{
    public Transform Start;
    public Transform End;

    public Transform Result;

    private void Update()
    {
        Rect r = new Rect(transform.position.x - 0.5f, transform.position.y - 0.5f, 1, 1);
        Range range = new Range(Start.transform.position, End.transform.position);
        Vector2 cutAt;
        RectHelper.Linecast(r, range, out cutAt);
        TransformHelper.SetXY(Result, cutAt);
    }
}
