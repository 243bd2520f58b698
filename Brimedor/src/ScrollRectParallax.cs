/*
 * Slides a parallax layer horizontally with a ScrollRect when called from outside.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollRectParallax : MonoBehaviour
{
	public ScrollRect ScrollRect;

	[SerializeField]
	private bool isForegroundHasLockedPositionY;

	public void ExternalLateUpdate()
	{
		if (ScrollRect == null)
			return;
		
		var scrollRectWidth = ScrollRect.GetComponent<RectTransform>().rect.width;
		
		// The layer's extra width, negated and scaled by the horizontal normalized position, sets
		// the offset: a 1500 layer, a 1000 scroll and position 0.5 give -250, then -750 after
		// subtracting half the scroll width.
		float parallaxPosition = -(GetComponent<RectTransform>().rect.width - scrollRectWidth);

		parallaxPosition *= ScrollRect.horizontalNormalizedPosition;
		parallaxPosition -= scrollRectWidth * 0.5f;

		parallaxPosition = ScrollRect.transform.TransformPoint(new Vector3(parallaxPosition, 0, 0)).x;
		
		transform.position = new Vector3(parallaxPosition, transform.position.y, transform.position.z);

		//Special case for certain ParallaxLayers.
		if (isForegroundHasLockedPositionY)
		{
			// This option also pins world y to 0.
			transform.position = new Vector3(parallaxPosition, 0, transform.position.z);
		}
	}
}
