/*
 * Places this UI element relative to another RectTransform: anchor scales half the other's size
 * and offset is added. It runs in edit mode too, on Awake and whenever the other transform reports
 * a change.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PositionRect : MonoBehaviour
{
	[SerializeField]
	private RectTransform other;

	[SerializeField]
	private Vector2 anchor;

	[SerializeField]
	private Vector2 offset;

	public void Awake()
	{
		this.Position();
	}

	private void Position()
	{
		if (this.other == null)
		{
			return;
		}
		RectTransform rectTransform = this.transform as RectTransform;
		Vector2 vector = this.other.sizeDelta / 2f;
		// Example: other size 200x100, anchor (1,-1) and offset (5,0) give a local position of
		// (105,-50).
		rectTransform.localPosition = new Vector2(vector.x * this.anchor.x, vector.y * this.anchor.y) + this.offset;
	}

	public void Update()
	{
		if (this.other != null && ((this.other.transform) as RectTransform).hasChanged)
		{
			this.Position();
		}
	}
}
