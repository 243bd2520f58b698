/*
 * Dialog for a timed event of the static Category. Setup finds the first available event of that
 * category and shows its remaining time, ticket fill and campaign description. It also builds one
 * tier button per level of the event's chapter. Open starts a once-per-second countdown that stops
 * after Close clears isPanelActive. Select highlights one tier and refreshes the background and
 * preview. PlayEvent sends a stage-select request, and the server's response then leads to a
 * fade-out and the army selection for the chosen level.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Polyglot;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using TrollsModel.Rules;

namespace Brimedor.Village.UI
{
	public class EventDailyPanel : StateDialogSingleton<EventDailyPanel>
	{
		public Image background;
		public EventDailyTierDisplay selectedDisplay;
		public EventDailyTierDisplay difficultyPrefab;
		public Transform difficultyList;
		public Button playButton;
		public LocalizedText eventName;
		public LocalizedText description;

		public Text timeRemaining;
		public Image remainingTriesMask;

		/// <summary>
		/// Static, so it has to be set before the panel opens. Its name also prefixes the server
		/// timer key, for example Category + "TimedContent".
		/// </summary>
		public static TimedContentCategory Category;
		private TimedEvent timedEvent;

		/// <summary>
		/// -1 means no tier is chosen yet, and Setup then picks a default.
		/// </summary>
		private int selectedLevel = -1;

		/// <summary>
		/// End of the current event window. The countdown text shows toTime minus the current time.
		/// </summary>
		private DateTime toTime = Clock.UtcNow;

		private CampaignChapterRule chapterRule;

		private bool isPanelActive;

		private List<EventDailyTierDisplay> buttons;

		/// <summary>
		/// Start and Open both call Setup, which destroys the earlier buttons first so that
		/// repeated calls do not duplicate them.
		/// </summary>
		void Start()
		{
			Setup();
		}

		protected override void Open()
		{
			base.Open();
			Singleton<Music>.Instance.PlayVillageMusic();
			isPanelActive = true;
			StartCoroutine(TimerTick());
			Setup();
		}

		protected override void Close()
		{
			// The buttons list is only created in Setup, so Close relies on Setup having run.
			foreach(var button in buttons)
			{
				Destroy(button.gameObject);
			}
			buttons = new List<EventDailyTierDisplay>();

			isPanelActive = false;
			base.Close();
		}

		private void Setup()
		{
			UpdateTimeRemaining();

			difficultyPrefab.gameObject.SetActive(false);

			selectedDisplay.Setup(this);

			var timedContentTimer = ServerTimers.Get(Category + "TimedContent");
			if(timedContentTimer != null)
			{
				// The fill is the remaining tickets over the rule's ticket count, so 2 of 5 gives
				// 0.4. The float cast keeps integer division from truncating this to 0.
				remainingTriesMask.fillAmount = (float)timedContentTimer.Tickets / timedContentTimer.Rule.Tickets;

				playButton.interactable = timedContentTimer.Tickets > 0;
			}
			else
			{
				remainingTriesMask.fillAmount = 0;

				playButton.interactable = false;
			}

			var availableEvents = Singleton<TimedEvents>.Instance.AllAvailableNow.CreateList();

			if (buttons != null && buttons.Count > 0)
			{
				foreach (EventDailyTierDisplay button in buttons)
				{
					Destroy(button.gameObject);
				}
			}
			buttons = new List<EventDailyTierDisplay>();

			// Only the first event that matches Category is used, because the loop breaks after it
			// whether or not its campaign is found.
			for (int i = 0; i < availableEvents.Count; i++)
			{
				if (availableEvents[i].Category != Category)
					continue;
				timedEvent = availableEvents[i];

				DateTime timedEventStart;
				TimeSpan timedEventUntilStart;
				TimeSpan timedEventDuration;
				// Writes the event's end into toTime, which the ticking countdown then counts down
				// to.
				availableEvents[i].NextDuration(DateTime.UtcNow, out timedEventStart, out toTime, out timedEventUntilStart, out timedEventDuration);

				UpdateTimeRemaining();

				var campaignRule = Rules.Campaigns.TryGetValue(timedEvent.Campaign);
				if (campaignRule != null)
				{
					description.Key = campaignRule.DescLocalizationKey;
					// Keeps the player's tier choice across refreshes unless the event now points
					// at a different chapter.
					if (chapterRule != null && !chapterRule.Equals(campaignRule.Chapters[timedEvent.ChapterIndex]))
					{
						selectedLevel = -1;
					}
					chapterRule = campaignRule.Chapters[timedEvent.ChapterIndex];

					int groupingIndex = 0;

					for (int j = 0; j < chapterRule.LevelNames.Count; j++)
					{
						eventName.Key = chapterRule.NameLocalizationKey;
						var level = Levels.GetLevel(Levels.GetRule(chapterRule.LevelNames[j]));

						// A tier counts as unlocked if any one of these progress flags is set.
						bool levelUnlocked = level.Unlocked || level.Completed || level.Golden || level.Available;

						EventDailyTierDisplay button = Instantiate(difficultyPrefab, difficultyList);
						var lootRule = Levels.FindLootRule(level.LevelRule);
						var shardLootRule = Levels.FindShardLootRule(level.LevelRule);
						button.Setup(this, j, lootRule, level.LevelRule.LootLevel, shardLootRule, levelUnlocked, j == 0);
						button.gameObject.SetActive(true);
						buttons.Add(button);

						// After the loop, groupingIndex holds the highest unlocked tier index.
						if (levelUnlocked)
						{
							groupingIndex = j;
						}
					}
					if (selectedLevel == -1)
					{
						// The default tier is one below the highest unlocked tier, clamped into
						// range. Tiers unlocked up to index 3 give 2, and only index 0 unlocked
						// gives 0.
						selectedLevel = Mathf.Clamp(groupingIndex - 1, 0, chapterRule.LevelNames.Count - 1);
					}

					Select(selectedLevel);
				}
				else
				{
					UnityEngine.Debug.Log("Could not find campaign: " + timedEvent.Campaign);
				}
				break;
			}
		}

		private IEnumerator TimerTick()
		{
			// The loop exits on the first tick after Close clears the flag, and each Open starts a
			// new coroutine.
			while (isPanelActive)
			{
				UpdateTimeRemaining();
				yield return new WaitForSeconds(1);
			}
		}

		private void UpdateTimeRemaining()
		{
			timeRemaining.text = TimeFormat.ToString(toTime - Clock.UtcNow);
		}

		/// <summary>
		/// index has to be valid for both the chapter's level names and buttons, which Setup builds
		/// in the same order.
		/// </summary>
		public void Select(int index)
		{
			selectedLevel = index;
			var level = Levels.GetLevel(Levels.GetRule(chapterRule.LevelNames[index]));
			var info = Singleton<Templates>.Instance.GenerateLevelInfo(level.LevelRule);
			background.sprite = Levels.LoadBackground(info.Background, "ArmySelection");

			for (int i = 0; i < buttons.Count; i++)
			{
				buttons[i].Toggle(i == selectedLevel);
			}
			selectedDisplay.CloneFrom(buttons[index]);
		}

		public void PlayEvent()
		{
			// Does nothing when this category's timer has no ticket left.
			if (!Singleton<ServerTimers>.Instance.HasTickets(Category + "TimedContent"))
			{
				return;
			}
			var LevelData =  Levels.AllLevels().Find(x => x.LevelRule.Name == chapterRule.LevelNames[selectedLevel]);
			if (LevelData != null)
			{
				// The panel is popped and closed before the request is sent, and army selection
				// opens only from the server response callback.
				PopSelf();
				Close();
			
				Singleton<Sound>.Instance.PlaySelectLevel();
				string levelRuleName = LevelData.LevelRule.Name;
				int levelRuleEnemy = LevelData.LevelRule.EnemyLevel;

				var selectStageRequest = new SelectStageRequest
				{
					Name = levelRuleName,
					Reward = "Default",
					PowerLevel = levelRuleEnemy,
					Tutorial = false
				};
				UnityEngine.Debug.Log(RestTools.ToJson(Levels.FindLootRule(LevelData.LevelRule)));
				UnityEngine.Debug.Log(RestTools.ToJson(Levels.FindShardLootRule(LevelData.LevelRule)));
				LoginServer.Execute("Stage/Select", selectStageRequest, (response) =>
				{
					StartCoroutine(OpenArmySelection(LevelData));
				});
			}
			else
			{
				UnityEngine.Debug.LogError("Error, Campaign: " + timedEvent.Campaign + " or Chapter: " + timedEvent.ChapterIndex + " does not exist!");
			}
		}

		private IEnumerator OpenArmySelection(Levels.Level Level)
		{
			if (Singleton<FadeToBlack>.HasInstance())
			{
				// Waits for the fade to finish when a fader exists, and otherwise loads right
				// away.
				yield return Singleton<FadeToBlack>.Instance.HideGame();
			}
			var seed = Singleton<LoginServer>.Instance.Account.CurrentStageSeed;
			// The level is rebuilt from the account's current stage seed before army selection
			// loads.
			var generatedLevel = Singleton<Templates>.Instance.GenerateLevel(Level.LevelRule, seed);
			SceneService.LoadArmySelection(generatedLevel);
		}
	}
}
