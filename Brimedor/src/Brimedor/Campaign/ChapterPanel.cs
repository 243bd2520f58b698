/*
 * Drives the chapter screen shown when the scene's state machine enters this panel's state. On
 * entry it reads the chapter rule from the UI stack context and toggles the content. It then plays
 * music, possibly shows a chest panel, runs tutorials and records the view. Toggle either reuses
 * the pooled chapter layout, when the prefab name is unchanged, or swaps it for a new one, and
 * refreshes the star meter. DoAction routes tutorial actions to the world map button, a level
 * button or a cutscene.
 */
using System.Collections.Generic;
using System.Linq;
using Brimedor.StateMachine;
using Polyglot;
using TrollsModel.Rules;
using TrollsModel.TutorialRules;
using UnityEngine;

namespace Brimedor.Campaign {
	public class ChapterPanel : AbstractStateSingleton<ChapterPanel> {
		[SerializeField]        private Camera cam;
		[SerializeField]        private LocalizedText title;
		[SerializeField]        private Transform chapterPrefabContainer;
		[SerializeField]        private ScrollRectExt chapterPrefabScrollRect;
		[SerializeField]        private StackButton worldMapButton;
		[SerializeField]        private ChapterStarMeter chapterStarMeter;

		/// <summary>
		/// Prefab name of the layout now held in chapterLayout. Toggle compares it to decide
		/// whether the layout can be reused for the next chapter.
		/// </summary>
		private string chapterPrefabName;

		// Current chapter being displayed
		private CampaignChapterRule chapterRule;
		private CampaignChapterLayout chapterLayout;

		private bool waitingForScene;

		public CampaignChapterRule GetChapterRule() {
			return chapterRule;
		}

		public Camera GetCamera() {
			return cam;
		}

		protected override void Initialize() {
			base.Initialize();

			if (worldMapButton != null) {
				// Both tutorial finish handlers are registered on the world map button, in this
				// order.
				worldMapButton.AddListener(FinishCloseTutorial);
				worldMapButton.AddListener(FinishTutorialGuide);
			}
		}

		private void FinishCloseTutorial() {
			Tutorials.FinishCloseTutorial(Location);
		}

		private void FinishTutorialGuide() {
			Tutorials.FinishTutorialGuide(Location);
		}

		private void OnWorldMapButtonClick() {
			UIStack.Stack.Pop();
		}

		protected override void OnStateChanged(FSMDesc fsmDescriptor, StateDesc stateDesc) {
			// Only react to changes of the scene's own state machine
			if (Scene.State.FSM != fsmDescriptor) {
				return;
			}

			// Update chapter if we are about to show this menu
			bool isCurrent = Scene.State.Is(fsmDescriptor, stateDesc);
			// The chapter rule is read from the stack context only when this state becomes
			// current. When it is not current, the old rule is kept while the panel hides.
			if (isCurrent) {
				object context = UIStack.Stack.GetContext(Scene.State);
				chapterRule = context as CampaignChapterRule;
				if (chapterRule == null) {
					Log.ErrorNullRef("Chapter", " chapter rule context");
				}
			}

			Toggle(isCurrent);

			if (!isCurrent) {
				return;
			}

			Singleton<Music>.Instance.PlayVillageMusic();

			// CheckForDisplay gets a callback that plays the tutorial and records the view. When
			// it returns false, the same two steps run at once instead.
			if (!ChestSelectPanel.CheckForDisplay(this, cam, false, () => {
					PlayTutorial();
					Singleton<GameProgress>.Instance.AddLocationViewed(Location, chapterRule?.Name);
				})) {
				PlayTutorial();
				Singleton<GameProgress>.Instance.AddLocationViewed(Location, chapterRule?.Name);
			}

			// Scrolling is enabled only outside the Tutorial campaign and only once level
			// Forest1_1 is completed.
			chapterPrefabScrollRect.interactable = chapterRule.CampaignName != "Tutorial" && Levels.IsCompleted("Forest1_1");
		}

		protected override void Toggle(bool toggle) {
			Content.SetActive(toggle);
			if (!toggle) {
				return;
			}
			if (chapterRule == null) {
				Log.ErrorNullRef("Chapter", "ChapterRule", this);
				return;
			}

			AnalyticsService.LogEvent("OpenChapter", "CampaignID", Rules.Campaigns[chapterRule.CampaignName].AnalyticsId, "ChapterID", chapterRule.Index);

			// When the new chapter uses the same prefab as the held layout, the layout is kept.
			// Only its buttons and the star meter are refreshed, with no reset and a lerp duration
			// of 2.
			if (chapterRule.PrefabName == chapterPrefabName) {
				chapterLayout.UpdateButtons(chapterPrefabScrollRect);
				SetupChapterStarMeterValues(chapterRule, false, 2);
				return;
			}

			// Otherwise the old layout returns to the pool, and a new one is fetched and
			// initialized. The star meter is then reset with a lerp duration of 1.
			if (chapterLayout != null) {
				PoolService.Put(chapterLayout);
			}

			chapterPrefabName = chapterRule.PrefabName;
			chapterLayout = PoolService.Get(chapterRule, chapterPrefabContainer);
			if (!chapterLayout) {
				Log.ErrorNullRef("Chapter", "chapterLayout", this);
				return;
			}
			chapterLayout.Initialize(chapterPrefabScrollRect, title, chapterRule);
			SetupChapterStarMeterValues(chapterRule, true, 1);
		}

		public override void DoAction(TutorialRule tutorial, TutorialActionRule action) {
			ActionId actionId = action.Id;
			// Action ids not listed here are ignored.
			switch (actionId) {
			case ActionId.ChapterToWorldmap:
			case ActionId.SelectChapterButton:
			case ActionId.GuideChapterToWorldmap:
				ShowTutorialAtWorldmapButton(action, tutorial.TextLocalizationKey);
				break;

			case ActionId.SelectStage:
				ShowTutorialAtStage(action.Entity, action, tutorial.TextLocalizationKey);
				break;

			case ActionId.StartCutscene:
				Tutorial.TutorialController.ShowCutscene(tutorial);
				break;
			}
		}

		/// <summary>
		/// Shows tutorial at the specified stage in the chapter.
		/// </summary>
		/// <param name="levelName">The name of the level the tutorial will point at</param>
		/// <param name="rule">Rule containing flags for tutorial content</param>
		/// <param name="textKey">The key for the text to show on the tutorial</param>
		public void ShowTutorialAtStage(string levelName, TutorialActionRule rule, string textKey) {
			// Buttons are searched under the current layout. The first one with a matching level
			// name gets the tutorial, using this panel's camera.
			LevelButton[] levels = chapterLayout.GetComponentsInChildren<LevelButton>();
			for (int i = 0; i < levels.Length; i++) {
				if (levels[i].Level.LevelRule.Name == levelName) {
					levels[i].ShowTutorial(cam, rule, textKey);
					break;
				}
			}
		}

		/// <summary>
		/// Shows tutorial at the worldmap button.
		/// </summary>
		/// <param name="action">Rule containing flags for tutorial content</param>
		/// <param name="text">The key for the text to show on the tutorial</param>
		public void ShowTutorialAtWorldmapButton(TutorialActionRule action, string text) {
			UnityEngine.Debug.Log("Show tutorial at worldmap button");
			if (worldMapButton == null) {
				Log.ErrorNullRef("ChapterPanel", "WorldmapButton", this);
				return;
			}
			if (worldMapButton.TutorialElement == null) {
				Log.ErrorNullRef("ChapterPanel", "WorldmapButton.TutorialElement", this);
				return;
			}
			// The text key is passed only when the action's Text flag is set; otherwise null is
			// passed.
			Tutorial.TutorialController.ShowTutorial(worldMapButton.TutorialElement, cam, action.Force, action.Arrow, action.Focus, action.Tap, action.Text ? text : null);
		}

		/// <summary>
		/// Each level is worth three stars. For example, 4 levels give totalStars 12, and if they
		/// hold 3, 2, 2 and 0 stars, starsCollected is 7.
		/// </summary>
		private void SetupChapterStarMeterValues(CampaignChapterRule chapterRule, bool reset, float lerpDuration) {
			var levels = Levels.GetAllRules(chapterRule.LevelNames).ToArray();
			int starsCollected = 0;
			int totalStars = levels.Length * 3;
			foreach (var level in levels) {
				Levels.Level tmpLevel = Levels.GetLevel(level);
				starsCollected += tmpLevel.Stars;
			}
			chapterStarMeter.UpdateValues(starsCollected, totalStars, reset, lerpDuration);
		}

		private void WaitForSceneDone() {
			waitingForScene = false;
		}
	}
}
