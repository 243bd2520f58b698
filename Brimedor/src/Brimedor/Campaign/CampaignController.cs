/*
 * Builds the campaign map for one chapter and tracks its level buttons. UpdateLayout stores the
 * campaign and chapter, then swaps the chapter layout through PoolService. CreateButton takes a
 * button from the pool for a level and records it; RemoveButtons returns every recorded button to
 * its pool and clears the list. A debug overlay, when one exists, mirrors each creation and
 * removal. ShowTutorialAtStage searches the recorded buttons to point a tutorial at a named level.
 */
using System.Collections.Generic;
using TrollsModel.Rules;
using TrollsModel.TutorialRules;
using UnityEngine;

namespace Brimedor.Campaign {
	 
	public class CampaignController : Singleton<CampaignController> {
		[SerializeField]        private GameObject levelButtonPrefab;
		[SerializeField]        private GameObject specialButtonPrefab;
		[SerializeField]        private Transform parent;

		[System.NonSerialized]        private CampaignRule campaignRule;

		private CampaignChapterLayout chapterLayout;
		[System.NonSerialized]        private CampaignChapterRule campaignChapter;
		/// <summary>
		/// Each button is stored with the content type it was created for, so RemoveButtons can
		/// look up the same prefab through GetButtonPrefab and return the button to the pool it
		/// came from.
		/// </summary>
		private readonly List<KeyValuePair<LevelContentType, LevelButton>> stageButtons = new List<KeyValuePair<LevelContentType, LevelButton>>();

		public Transform Parent {
			get { return parent; }
			set { parent = value; }
		}

		public CampaignRule CampaignRule {
			get { return campaignRule; }
		}

		public CampaignChapterRule CampaignChapter {
			get { return campaignChapter; }
		}

		public void UpdateLayout(CampaignRule campaign, CampaignChapterRule chapter) {
			if (campaign == null) {
				Log.ErrorNullRef("Campaign", "campaign");
				return;
			}
			if (chapter == null) {
				Log.ErrorNullRef("Campaign", "chapter");
				return;
			}

			campaignRule = campaign;
			campaignChapter = chapter;

			UpdateChapterLayout();
		}

		private void UpdateChapterLayout() {
			// The previous layout goes back to the pool before the new one is taken, so this
			// controller holds one chapter layout at a time.
			if (chapterLayout != null) {
				Put(chapterLayout);
			}

			// Create layout
			chapterLayout = PoolService.Get(campaignChapter, Parent);
		}

		public void RemoveButtons() {
			if (stageButtons == null || stageButtons.Count == 0) {
				return;
			}

			for (int i = 0; i < stageButtons.Count; i++) {
				KeyValuePair<LevelContentType, LevelButton> pair = stageButtons[i];
				LevelContentType type = pair.Key;
				LevelButton button = pair.Value;
				// Null entries are skipped, and the list is still cleared after the loop.
				if (button == null) {
					continue;
				}
				PoolService.Put(GetButtonPrefab(type), button.GameObject);
			}
			stageButtons.Clear();

			// The debug overlay, when present, keeps its own button list and is cleared along with
			// this one.
			if (DebugCampaignOverlay.HasInstance()) {
				DebugCampaignOverlay.Instance.RemoveButtons();
			}
		}

		public void CreateButton(Levels.Level level, Transform buttonParent) {
			LevelContentType levelStageType = level.LevelRule.ContentType;
			GameObject buttonPrefab = Singleton<CampaignController>.Instance.GetButtonPrefab(levelStageType);
			LevelButton levelButton = PoolService.Get<LevelButton>(buttonPrefab, buttonParent);
			levelButton.Level = level;
			stageButtons.Add(new KeyValuePair<LevelContentType, LevelButton>(levelStageType, levelButton));

			if (DebugCampaignOverlay.HasInstance()) {
				DebugCampaignOverlay.Instance.CreateButton(levelButton);
			}
		}

		/// <summary>
		/// Special maps to the special prefab; every other content type falls back to the level
		/// prefab.
		/// </summary>
		private GameObject GetButtonPrefab(LevelContentType type) {
			GameObject prefab = null;
			switch (type) {
			case LevelContentType.Special: {
					prefab = specialButtonPrefab;
					break;
				}
			default: {
					prefab = levelButtonPrefab;
					break;
				}
			}
			return prefab;
		}

		private void Put(CampaignChapterLayout layout) {
			PoolService.Put(layout);
		}

		/* TUTORIALS STUFF */
		/// <summary>
		/// Shows tutorial at the specified stage in the chapter.
		/// </summary>
		/// <param name="levelName">The name of the level the tutorial will point at</param>
		/// <param name="rule">Rule containing flags for tutorial content</param>
		/// <param name="textKey">The key for the text to show on the tutorial</param>
		public void ShowTutorialAtStage(string levelName, TutorialActionRule rule, string textKey) {
			// Only the first button whose level name matches gets the tutorial, and with no match
			// nothing happens. A null camera is passed on to the button's tutorial call.
			for (int i = 0; i < stageButtons.Count; i++) {
				if (stageButtons[i].Value.Level.LevelRule.Name == levelName) {
					stageButtons[i].Value.ShowTutorial(null, rule, textKey);
					break;
				}
			}
		}
	}
}
