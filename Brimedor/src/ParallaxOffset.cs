/*
 * Shifts this RectTransform horizontally in proportion to the target's x position, giving a
 * parallax effect.
 */
using UnityEngine;

public class ParallaxOffset : MonoBehaviour
{
    [SerializeField] private RectTransform targetRect;
    
    private RectTransform thisRect;
    private float scale;

    private void Start()
    {
        thisRect = GetComponent<RectTransform>();
        if (thisRect != null && targetRect != null)
        {
            float targetWidth = targetRect.rect.width;
            float thisWidth = thisRect.rect.width;
            float thisHeightOverlap = ScreenHelper.AspectRatio * thisRect.rect.height;
            // Example: this width 1200, height 600, AspectRatio 1.5 (overlap 900), target width
            // 2100 gives scale 300/1200 = 0.25; a target x of -400 then yields offset -100 -
            // (-400) = 300.
            scale = (thisWidth - thisHeightOverlap)/(targetWidth - thisHeightOverlap);
        }
    }
    
    private void Update()
    {
        if (thisRect != null && targetRect != null)
        {
            float position = targetRect.localPosition.x * scale;
            float offset = position - targetRect.localPosition.x;
            thisRect.localPosition = new Vector3(offset, thisRect.localPosition.y);
        }
    }
}
