/*
 * Each LateUpdate, snaps a scroll content object back to the origin once its local position passes
 * 100000 on any axis; otherwise it drives every parallax layer's late update.
 */
using UnityEngine;


public class ScrollRectContentTransformStabilizer : MonoBehaviour
{
	[SerializeField]
	private GameObject content;
	private ScrollRectParallax[] parallaxLayers = new ScrollRectParallax[0];

	public void SetValues(GameObject contentObject, ScrollRectParallax[] paraLayers)
	{
		content = contentObject;
		parallaxLayers = paraLayers;
	}

	void LateUpdate()
	{
		if (content == null)
			return;

		// Arbitrary number 100k because it's stupidly high for a UI.
		if (Mathf.Abs(content.transform.localPosition.x) > 100000 ||
		    Mathf.Abs(content.transform.localPosition.y) > 100000 ||
		    Mathf.Abs(content.transform.localPosition.z) > 100000)
		{
			content.transform.localPosition = Vector3.zero;
		}
		else
		{
			for (int a = 0; a < parallaxLayers.Length; a++)
			{
				// Layers are not moved in a frame where the content was reset; they catch up on
				// the next frame.
				parallaxLayers[a].ExternalLateUpdate();
			}
		}
	}
}
