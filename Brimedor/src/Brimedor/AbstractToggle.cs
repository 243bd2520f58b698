/*
 * Toggle counterpart of the button wrapper: Awake hooks OnClick to onValueChanged, so it receives
 * the new on/off state. SetListener clears all value-changed handlers before adding one, and both
 * methods skip a missing Toggle.
 */
using UnityEngine.Events;
using UnityEngine.UI;

namespace Brimedor
{
	public abstract class AbstractToggle : AbstractSelectable<Toggle, UnityAction<bool>>
	{
		public void Awake()
		{
			AddListener(OnClick);
		}

		public override void AddListener(UnityAction<bool> action)
		{
			if ( Selectable != null )
			{
				Selectable.onValueChanged.AddListener(action);
			}
		}

		public override void SetListener(UnityAction<bool> action )
		{
			if ( Selectable == null )
			{
				return;
			}

			Selectable.onValueChanged.RemoveAllListeners();
			Selectable.onValueChanged.AddListener(action);
		}

		protected abstract void OnClick(bool value);
	}
}
