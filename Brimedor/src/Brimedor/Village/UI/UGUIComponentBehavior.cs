using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Brimedor.Village.UI {
	/// <summary>
	/// Base of debug rows that lay out their own controls: each Add call puts one control, made from
	/// its prefab, under this object. The text of a control's child "Description Label" is its label.
	/// </summary>
	public class UGUIComponentBehavior : MonoBehaviour {
		[SerializeField] private GameObject labelPrefab;
		[SerializeField] private GameObject togglePrefab;
		[SerializeField] private GameObject inputPrefab;
		[SerializeField] private GameObject buttonPrefab;

		private T Add<T>(GameObject prefab, string label) where T : Component {
			var item = Object.Instantiate(prefab);
			item.transform.SetParent(transform, false);
			var description = item.transform.FindComponentOnAnyChild<Text>("Description Label");
			if (description != null) {
				description.text = label;
			}
			return item.GetComponentInChildren<T>();
		}

		/// <summary>
		/// The value goes to the row's child "Text".
		/// </summary>
		protected Text AddLabel(string label, string value) {
			var text = Add<Transform>(labelPrefab, label).FindComponentOnAnyChild<Text>("Text");
			text.text = value;
			return text;
		}

		protected Toggle AddToggle(string label, UnityAction<bool> callback, bool isOn) {
			var toggle = Add<Toggle>(togglePrefab, label);
			toggle.isOn = isOn;
			if (callback != null) {
				toggle.onValueChanged.AddListener(callback);
			}
			return toggle;
		}

		protected InputField AddInput(string label, UnityAction<string> callback, string value) {
			var input = Add<InputField>(inputPrefab, label);
			input.text = value;
			if (callback != null) {
				input.onEndEdit.AddListener(callback);
			}
			return input;
		}

		protected Button AddButton(string label, string buttonText, UnityAction callback, bool interactable) {
			var button = Add<Button>(buttonPrefab, label);
			button.interactable = interactable;
			button.onClick.AddListener(callback);
			var text = button.GetComponentInChildren<Text>();
			if (text != null) {
				text.text = buttonText;
			}
			return button;
		}
	}
}
