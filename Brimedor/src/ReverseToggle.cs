/*
 * Re-raises a toggle's value inverted through its own event, turning true into false.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReverseToggle : MonoBehaviour {

	[SerializeField]
	private Toggle.ToggleEvent onValueChanged = new Toggle.ToggleEvent();

	public void Reverse(bool toggle) {
		onValueChanged.Invoke(!toggle);
	}

}
