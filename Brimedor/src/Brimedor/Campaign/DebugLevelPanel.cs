/*
 * Debug panel that lists the levels of one campaign and can wipe the player's progress for it.
 * Awake fills the dropdown with every campaign key, preselects the option named "Debug" when there
 * is one, and builds the list. Enabling the panel hooks the dropdown, the reset button and the
 * level-completed event, and each of them rebuilds the list. UpdateList destroys the old entries
 * and then instantiates one entry per level, in chapter order.
 */
using System.Linq;
using Brimedor.Campaign.UI;
using TrollsModel.Rules;
using UnityEngine;
using UnityEngine.UI;

namespace Brimedor.Campaign
{
	public class DebugLevelPanel : MonoBehaviour
	{
		[UnityEngine.SerializeField] private Transform content;
		[UnityEngine.SerializeField] private Dropdown dropdown;
		[UnityEngine.SerializeField] private Button resetButton;

		private string selectedCampaignName;

		public GameObject entryPrefab;

		private void Awake()
		{
			dropdown.AddOptions(Rules.Campaigns.Keys.ToList());

			// FindIndex gives -1 when no option is "Debug", and the check below then falls back to
			// the first option.
			int index = dropdown.options.FindIndex(e => e.text == "Debug");

			if (index <= 0)
				index = 0;

			dropdown.value = index;

			// The dropdown listener is only added in OnEnable, which runs after Awake, so the
			// initial selection is applied by hand here.
			SelectionChanged(index);
        }

		private void OnEnable()
		{
			Levels.LevelCompleted += OnLevelCompleted;
			dropdown.onValueChanged.AddListener(SelectionChanged);
			resetButton.onClick.AddListener(ResetSelectedCampaign);
		}

		private void OnDisable()
		{
			Levels.LevelCompleted -= OnLevelCompleted;
			dropdown.onValueChanged.RemoveListener(SelectionChanged);
			resetButton.onClick.RemoveListener(ResetSelectedCampaign);
		}

		private void OnLevelCompleted(string levelName)
		{
			UpdateList();
		}

		private void SelectionChanged(int index)
		{
			selectedCampaignName = dropdown.options[index].text;

			UpdateList();
		}

		private void ResetSelectedCampaign()
		{
			// Removes the saved stage data of every level whose group name equals the selected
			// campaign, then marks the progress data dirty and rebuilds the list.
			var levels = Levels.AllLevels();

			foreach (var level in levels)
			{
				var campaignName = level.LevelRule.GroupName;
				if (campaignName != selectedCampaignName)
					continue;

				string levelName = level.LevelRule.Name;
				Singleton<GameProgress>.Instance.Data.Stages.Remove(levelName);
			}

			Singleton<GameProgress>.Instance.SetDirty();
			UpdateList();
		}

		private void UpdateList()
		{
			// Old entries are cleared before any early return below, so a failed rebuild leaves
			// the panel empty rather than showing another campaign's levels.
			for (int i = content.childCount - 1; i >= 0; i--)
			{
				Destroy(content.GetChild(i).gameObject);
			}

			if (!Singleton<Levels>.HasInstance())
				return;

			if (selectedCampaignName == null)
			{
				Log.Error("Debug", "No selected campaign");
				return;
			}

			var campaignRule = Rules.Campaigns.TryGetValue(selectedCampaignName);
			if (campaignRule == null)
			{
				Log.Error("Debug", "Failed to find campaign named " + selectedCampaignName);
				return;
			}

			foreach (CampaignChapterRule chapter in campaignRule.Chapters)
			{
				foreach (var levelName in chapter.LevelNames)
				{
					var levelRule = Levels.GetRule(levelName);
					if (levelRule == null)
					{
						Log.Error("Debug", "Failed to find level rule named " + levelName);
						// A missing level rule stops the whole rebuild, which keeps the entries
						// added so far and adds none after it.
						return;
					}

					var level = Levels.GetLevel(levelRule);

					AddLevelEntry(level);
				}
				
			}
		}

		private void AddLevelEntry(Levels.Level level)
		{
			var entry = Instantiate(entryPrefab);
			entry.SetActive(true);
			// Passing false keeps the prefab's local layout under the content transform instead of
			// preserving its world position.
			entry.transform.SetParent(content, false);

			var levelEntry = entry.GetComponent<LevelEntry>();
			levelEntry.Level = level;
		}
    }
}
