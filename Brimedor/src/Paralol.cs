/*
 * Each frame, moves this RectTransform so that it follows the scroll position of the referenced
 * ScrollRect. On each axis, the local offset is the size difference between this rect and the
 * scroll rect's rect, taken as a negative and scaled by the normalized position, minus half the
 * scroll rect's size. That offset is then converted to world space through the scroll rect's
 * transform.
 */
using UnityEngine;
using UnityEngine.UI;

public class Paralol : MonoBehaviour {
    public ScrollRect scrollRect;

    public bool scrollX;
    public bool scrollY;

	// Update is called once per frame
	void Update ()
    {
        // For example, a width of 1000, a viewport of 400 and a normalized position of 0.5 give
        // -600 × 0.5 − 200 = -500 as the local x.
        var scrollPosX = -(this.GetComponent<RectTransform>().rect.width - scrollRect.transform.GetComponent<RectTransform>().rect.width);
        scrollPosX *= scrollRect.horizontalNormalizedPosition;
        scrollPosX -= scrollRect.transform.GetComponent<RectTransform>().rect.width * .5f;
        scrollPosX = scrollRect.transform.TransformPoint(new Vector3(scrollPosX, 0, 0)).x;
        // If the axis is switched off, it keeps its current world position and the computed value
        // is discarded.
        if (!scrollX) scrollPosX = transform.position.x;

        var scrollPosY = -(this.GetComponent<RectTransform>().rect.height - scrollRect.transform.GetComponent<RectTransform>().rect.height);
        scrollPosY *= scrollRect.verticalNormalizedPosition;
        scrollPosY -= scrollRect.transform.GetComponent<RectTransform>().rect.height * .5f;
        scrollPosY = scrollRect.transform.TransformPoint(new Vector3(0, scrollPosY, 0)).y;
        if (!scrollY) scrollPosY = transform.position.y;


        transform.position = new Vector3(scrollPosX, scrollPosY, transform.position.z);       
	}
}
