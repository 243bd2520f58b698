/*
 * Builds a debug panel with a Log Everything toggle and one dropdown per log category, so each
 * category's level can be changed at runtime. The dropdown options are the Log.Level names with an
 * extra first entry, which offsets option indexes from enum values by one.
 */
using System.Collections.Generic;
using System.Linq;
using Brimedor;
using Brimedor.Debug;
using UnityEngine.Events;
using UnityEngine.UI;
using Enum = System.Enum;

namespace Brimedor.Debug
{
	public class LogPanel : AbstractDebugComponentPanel<LogPanel>
	{
		private readonly List<Dropdown> dropdowns = new List<Dropdown>();
		private List<string> categoryKeys = new List<string>();
		private List<string> logLevelNames = new List<string>();

		#region Override
		protected override void CreateComponents()
		{
			this.categoryKeys = Log.Instance.LogLevels.Keys.ToList();
			this.logLevelNames = Enum.GetNames(typeof(Log.Level)).ToList();
			// Shifts every enum name one slot to the right; UpdateDropDown subtracts one to turn
			// an option index back into a level.
			this.logLevelNames.Insert(0, "Invalid"); //0 is Log.Level.NONE + 1
			this.CreateAllDropdowns();
		}

		private void CreateAllDropdowns()
		{
			AddToggle("Log Everything", toggle => { Log.LogEverything = toggle; }, Log.LogEverything);

			for (int i = 0; i < this.categoryKeys.Count; i++)
			{
				// Copies the loop counter so each callback captures its own category index rather
				// than the shared loop variable.
				int index = i;
				this.dropdowns.Add(this.AddDropdown(this.categoryKeys[i], this.logLevelNames, dropdownID => this.UpdateDropDown(dropdownID, index), this.categoryKeys[i]));
			}
		}

		private void UpdateDropDown(int dropdownID, int contentID)
		{
			Log.Instance.UpdateCategory(Log.Instance.LogLevels[this.categoryKeys[contentID]], (Log.Level)dropdownID - 1); //-1 because of 'None' that we are using for 'use the default'.
		}

		protected override Dropdown AddDropdown(string labelKey, List<string> items, UnityAction<int> callback, string itemSelected)
		{
			var dropdown = this.CreateItem<Dropdown>(this.PopupPrefab);
			if (dropdown != null)
			{
				for (int i = 0; i < items.Count; i++)
				{
					dropdown.options.Add(new Dropdown.OptionData
					{
						text = items[i]
					});
				}
				// The selection is set from the category's current level before the listener is
				// attached, so this initial value does not call UpdateDropDown.
				dropdown.value = (int)Log.Instance.LogLevels[itemSelected].Level;
				dropdown.captionText.text = Log.Instance.LogLevels[itemSelected].Level.ToString();
				dropdown.onValueChanged.AddListener(callback);
				this.UpdateLabelText(dropdown, labelKey);
			}
			else
			{
				Log.WarnNullRef("GUI", "Could not find Dropdown on " + this.PopupPrefab, this.PopupPrefab);
			}
			return dropdown;
		}
		#endregion Override

	}
}
