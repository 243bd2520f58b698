/*
 * A ScrollRect whose drag-begin, drag and drag-end handlers do nothing while interactable is
 * false, so users cannot drag it, though code can still set its position.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ScrollRectExt : ScrollRect
{
	public bool interactable = true;

	public override void OnBeginDrag(PointerEventData eventData)
	{
		if (!interactable)
			return;

		base.OnBeginDrag(eventData);
	}

	public override void OnDrag(PointerEventData eventData)
	{
		if (!interactable)
			return;

		base.OnDrag(eventData);
	}

	public override void OnEndDrag(PointerEventData eventData)
	{
		if (!interactable)
			return;

		base.OnEndDrag(eventData);
	}
}
