using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Brimedor {
	/// <summary>
	/// Handling drag on the button itself keeps drag events from reaching drag handlers higher in
	/// the hierarchy.
	/// </summary>
	public class ButtonExt : Button, IDragHandler {
		// ENTITIES WILL POP WHEN DRAG TO OTHER SIDE WITHOUT THIS
		public void OnDrag(PointerEventData eventData) {
		}
	}
}
