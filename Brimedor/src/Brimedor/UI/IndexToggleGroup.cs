using System;
using System.Collections.Generic;
using Brimedor;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Brimedor.UI
{

	/// <summary>
	/// ToggleGroup derivative, ensuring only one toggle under it can be 'on' simultaneously.
	/// But a out able to emit signal with index of toggle that became On.
	/// </summary>
	[AddComponentMenu("UI/Index Toggle Group", 32)]
	[DisallowMultipleComponent]
	public class IndexToggleGroup : UIBehaviour
	{
		[Serializable]
		public class IndexedToggleEvent : UnityEvent<int>
		{
		}
		IndexedToggleEvent Toggled = new IndexedToggleEvent();

		[SerializeField]
		Toggle defaultToggle;

		[SerializeField]
		List<Toggle> toggles = new List<Toggle>();
		[SerializeField]
		private bool allowSwitchOff = false;

		/// <summary>
		/// Is it valid to switch off all toggles in the group?
		/// </summary>
		public bool AllowSwitchOff { get { return allowSwitchOff; } set { allowSwitchOff = value; } }

		protected override void Awake() {
			for (var index = 0; index < toggles.Count; index++) {
				var toggle = toggles[index];
				// toggle is declared inside the loop, so each closure keeps its own toggle and not
				// the last one.
				toggle.onValueChanged.AddListener((on) => {
					OnToggle(toggle, on);
				});
			}
			// Runs after the listeners are attached, so the default toggle goes through OnToggle
			// and the group's notify logic.
			if (defaultToggle)
				defaultToggle.isOn = true;
		}

		private void OnToggle(Toggle toggle, bool on)
		{
			if (on)
				NotifyToggleOn(toggle);
			else {
				// The last toggle switched off is turned back on unless switching everything off
				// is allowed.
				var anyToggleIsOn = toggles.FindAny(t => t.isOn);
				if (!anyToggleIsOn && !allowSwitchOff)
					toggle.isOn = true;
			}
		}

		private void ValidateToggleIsInGroup(Toggle toggle)
		{
			if (toggle == null || !toggles.Contains(toggle))
				throw new ArgumentException(string.Format("Toggle {0} is not part of ToggleGroup {1}", new object[] { toggle, this }));
		}

		/// <summary>
		/// Notify the group that the given toggle is enabled.
		/// </summary>
		/// <param name="onToggle">On toggle</param>

		public void NotifyToggleOn(Toggle onToggle)
		{
			// Throws for null or foreign toggles before any state changes.
			ValidateToggleIsInGroup(onToggle);
			// disable all other toggles in the group
			for (int i = 0; i < toggles.Count; ++i) {
				var toggle = toggles[i];
				// Turning others off calls OnToggle with false, but onToggle is still on, so none
				// are turned back on.
				if (toggle != onToggle)
					toggles[i].isOn = false;
			}

			// Fires after the others are off, so the index found is the one just selected.
			Toggled.Invoke(ActiveToggleIndex());
		}

		/// <summary>
		/// Unregister a toggle from the group.
		/// </summary>
		/// <param name="toggle">Toggle to remove</param>
		public void UnregisterToggle(Toggle toggle)
		{
			if (!toggles.Contains(toggle))
				return;
			toggles.Remove(toggle);
		}

		/// <summary>
		/// Register a toggle with the group.
		/// </summary>
		/// <param name="toggle">Toggle to add</param>
		public void RegisterToggle(Toggle toggle)
		{
			if (toggles.Contains(toggle))
				return;
			toggles.Add(toggle);
		}


		/// <summary>
		/// Are any of the toggles on?
		/// </summary>
		public bool AnyTogglesOn()
		{
			return toggles.Find(x => x.isOn) != null;
		}

		/// <summary>
		/// Returns the toggle that's currently active, or null if no toggles are active.
		/// </summary>

		public Toggle ActiveToggle()
		{
			return toggles.FindFirstOrDefault(x => x.isOn);
		}

		/// <summary>
		/// Returns the index of toggle that's currently active, or -1 if no toggles are active.
		/// </summary>

		public int ActiveToggleIndex()
		{
			return toggles.FindIndex(x => x.isOn);
		}

		/// <summary>
		/// Switch off all toggles.
		/// </summary>
		public void SetAllTogglesOff()
		{
			bool oldAllowSwitchOff = allowSwitchOff;
			// Temporarily allows all-off so OnToggle does not turn the last toggle back on during
			// the loop.
			allowSwitchOff = true;
			for (int i = 0; i < toggles.Count; ++i)
				toggles[i].isOn = false;
			allowSwitchOff = oldAllowSwitchOff;
		}


		/// <summary>
		/// Throws if index is outside the list.
		/// </summary>
		public void NotifyToggleOn(int index)
		{
			var toggle = toggles[index];
			NotifyToggleOn(toggle);
		}
		public void SetListener(UnityAction<int> onToggle)
		{
			Toggled.AddListener(onToggle);
		}
	}
}
