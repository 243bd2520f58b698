/*
 * Drives the world map screen. When the scene state machine enters this panel's state,
 * OnStateChanged shows the content, recomputes the progress of the chapter areas from every level,
 * collects the newly available areas and jumps the scroll to the village or to the last focused
 * area. It then plays the tutorials and afterwards animates the reveal of each new area. Tutorial
 * actions reach DoAction and are routed to areas by game object name. SetupNewAreas fills
 * newAreas, which FocusOnAllNewAreas then consumes, and lastFocusArea is where each focus sequence
 * returns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TrollsModel;
using TrollsModel.TutorialRules;
using UnityEngine;
using UnityEngine.UI;
using TrollsModel.Rules;
using Brimedor.StateMachine;
using Brimedor;

public class WorldMapPanel : Brimedor.AbstractStateSingleton<WorldMapPanel>
{
	[Header("Special variables")]
	public Camera worldMapCam;

	public ScrollRectFocus scrollRectFocus;

	[Header("WorldmapAreas")]
	public WorldmapSpecialArea VillageArea;
	public WorldmapSpecialArea LeagueArea;
	public WorldmapSpecialArea ChallengesArea;
	public WorldmapSpecialArea BossArea;

	public WorldmapChapterArea[] ChapterAreas;
	public WorldmapEventArea[] EventAreas;

	private RectTransform lastFocusArea = null;
	private List<WorldmapArea> newAreas;

	/// <summary>
	/// Area progress is computed once at initialization and again each time the state is entered.
	/// </summary>
	protected override void Initialize()
	{
		base.Initialize();
		InitializeAreas();
	}

	private void FinishCloseTutorial()
	{
		Tutorials.FinishCloseTutorial(Location);
	}

	private void FinishTutorialGuide()
	{
		Tutorials.FinishTutorialGuide(Location);
	}

	/// <summary>
	/// Resets every chapter area in the scene, then adds up its stars from all levels. An area
	/// starts out complete and new. Any level in it with 0 stars clears complete, and any played
	/// level clears new. For example, levels with 3, 2 and 0 stars give stars 5, maxStars 9 and
	/// isComplete false.
	/// </summary>
	private void InitializeAreas()
	{
		CheckIfLeagueAvailable();

		// FindObjectsOfType returns only active objects, so this does not use the ChapterAreas
		// array and may cover a different set of areas.
		WorldmapChapterArea[] chapterAreas = FindObjectsOfType<WorldmapChapterArea>();

		foreach (WorldmapChapterArea area in chapterAreas)
		{
			area.stars = 0;
			area.maxStars = 0;
			area.isComplete = true;
			area.isNew = true;
		}

		foreach (Levels.Level level in Levels.AllLevels())
		{
			foreach (WorldmapChapterArea area in chapterAreas)
			{
				if (area.GetChapterRule() == null)
				{
					// An area with no resolvable chapter rule is never marked new.
					area.isNew = false;
					continue;
				}
				if (level.LevelRule.GroupName != area.GetChapterRule().CampaignName)
				{
					continue;
				}
				CampaignRule campaign;
				Rules.Campaigns.TryGetValue(level.LevelRule.GroupName, out campaign);

				foreach (var rule in campaign.Chapters)
				{
					// A level counts only toward the chapter that lists it and whose index matches
					// this area's chapterID.
					if (!(rule.LevelNames.Contains(level.LevelRule.Name) && rule.Index == area.chapterID))
					{
						continue;
					}
					area.stars += level.Stars;
					// Every level adds 3 possible stars.
					area.maxStars += 3;
					if (level.Stars == 0)
					{
						area.isComplete = false;
					}

					var levelReachedRule = new GameProgressConditionRule
					{
						Type = GameProgressConditionType.HasPlayedStage,
						Stage = level.LevelRule.Name,
					};
					if (GameProgressConditions.Check(levelReachedRule))
					{
						area.isNew = false;
					}
				}
			}
		}

		// Availability is set only after every area is counted, because IsAvailable reads the
		// parents' isComplete flags.
		foreach (var area in chapterAreas)
		{
			area.SetAvailable(area.IsAvailable());
		}
	}

	public void LoadCampaignChapter(CampaignChapterRule chapterRule)
	{
		// The chapter is loaded inside the fade callback, so it starts only once the fade-to-black
		// step calls back.
		SceneService.LoadSceneFadeToBlack(() =>
		{
			SceneService.LoadChapter(chapterRule);
		});
	}

	public void LoadVillage()
	{
		SceneService.LoadSceneFadeToBlack(() =>
		{
			SceneService.LoadVillage();
		});
	}

	protected override void OnStateChanged(FSMDesc fsmDescriptor, StateDesc stateDesc)
	{
		// Changes of other state machines are ignored.
		if (Scene.State.FSM != fsmDescriptor)
			return;

		bool isState = Scene.State.Is(fsmDescriptor, stateDesc);
		// The content is switched off when another state becomes active. Everything below runs
		// only when entering this state.
		Toggle(isState);
		if (!isState)
			return;

		InitializeAreas();

		SetupNewAreas();

		InstaScrollToOrigin();

		// The reveal of new areas waits until every tutorial for this location has finished and
		// called back.
		StartCoroutine(Singleton<Tutorials>.Instance.PlayAllTutorials(Location,
			() => {
				StartCoroutine(FocusOnAllNewAreas(0.5f, 0.5f, 0.25f, 0.5f));
			}
		));

		Singleton<GameProgress>.Instance.AddLocationViewed(Location);
		AnalyticsService.LogEvent("OpenWorldmap");
	}

	[ExposeInEditor]
	public void PrintAreaInfos()
	{
		string chapterInfo = string.Empty;
		WorldmapChapterArea[] chapterAreas = FindObjectsOfType<WorldmapChapterArea>();

		foreach (WorldmapChapterArea area in chapterAreas)
		{
			chapterInfo += area.ChapterName() + " - " + area.chapterID + " - parents: ";
			foreach (WorldmapChapterArea parent in area.parents)
			{
				chapterInfo += parent.chapterID + ",";
			}
			chapterInfo += "\n";
		}

		UnityEngine.Debug.Log(chapterInfo);
	}

	protected override void Toggle(bool isOn)
	{
		Content.SetActive(isOn);
	}

	/// <summary>
	/// Movement, event and chapter-selection actions point a tutorial at an area, and ShowChapter
	/// scrolls to one. Any other action ID is ignored.
	/// </summary>
	public override void DoAction(TrollsModel.TutorialRules.TutorialRule tutorial, TutorialActionRule action)
	{
		switch (action.Id)
		{
			case ActionId.MoveToEntity:
			case ActionId.SendEvent:
			case ActionId.SelectChapter:
				ShowTutorialAtWorldmapArea(action.Entity, action, tutorial.TextLocalizationKey);
				break;
			case ActionId.ShowChapter:
				ShowChapter(action.Entity);
				break;
			default:
				break;
		}
	}

	void ShowTutorialAtWorldmapArea(string worldmapAreaName, TutorialActionRule rule, string textKey)
	{
		WorldmapArea targetArea = null;

		// The special areas are checked first. If two share the name, the later check wins.
		if (VillageArea.gameObject.name == worldmapAreaName) targetArea = VillageArea;
		if (LeagueArea.gameObject.name == worldmapAreaName) targetArea = LeagueArea;
		if (ChallengesArea.gameObject.name == worldmapAreaName) targetArea = ChallengesArea;
		if (BossArea.gameObject.name == worldmapAreaName) targetArea = BossArea;

		if (targetArea == null)
		{
			for (int i = 0; i < ChapterAreas.Length; i++)
			{
				// Empty slots in the array are logged and skipped, not treated as a failure.
				if (ChapterAreas[i] == null)
				{
					Log.ErrorNullRef("Worldmap", "ChapterAreas["+i+"]", this);
					continue;
				}
				if (ChapterAreas[i].gameObject.name == worldmapAreaName)
				{
					targetArea = ChapterAreas[i];
					break;
				}
			}
		}

		if (targetArea == null)
		{
			for (int i = 0; i < EventAreas.Length; i++)
			{
				if (EventAreas[i] == null)
				{
					Log.ErrorNullRef("Worldmap", "EventAreas[" + i + "]", this);
					continue;
				}
				if (EventAreas[i].gameObject.name == worldmapAreaName)
				{
					targetArea = EventAreas[i];
					break;
				}
			}
		}

		if (targetArea != null)
		{
			// A forced tutorial locks scrolling. WorldmapArea.OnClick turns it back on when a
			// SelectChapter tutorial is finished.
			if (rule.Force)
			{
				SetScrollRectEnabled(false);
			}
			targetArea.ShowTutorial(worldMapCam, rule, textKey);
		}
	}

	public void SetScrollRectEnabled(bool enabled)
	{
		scrollRectFocus._ScrollRect.enabled = enabled;
	}

	public void InstaScrollToOrigin()
	{
		// center on village, independently of last focused area by default
		if (lastFocusArea == null)
		{
			// A duration of 0 jumps straight to the target. The village becomes the remembered
			// focus from then on.
			scrollRectFocus.FocusOnRectTransform(VillageArea.GetComponent<RectTransform>(), null, 0, true, ScrollRectFocus.LerpType.Linear);
			lastFocusArea = VillageArea.GetComponent<RectTransform>();
		}
		// center on the last focused area
		else
		{
			scrollRectFocus.FocusOnRectTransform(lastFocusArea, null, 0, true, ScrollRectFocus.LerpType.Linear);
		}

	}

	[ExposeInEditor(allowInEditor = false)]
	public void SetupNewAreas()
	{
		// This uses the serialized ChapterAreas array, so every entry must be assigned, or the
		// loop stops at the first null entry.
		this.newAreas = new List<WorldmapArea>(); // start new list

		// village and other special are always visible

		foreach (var area in this.ChapterAreas)
		{
			if (!area.IsAvailable())
			{
				continue;
			}
			if (!area.IsNew())
			{
				continue;
			}
			// This one area is left out of the reveal by its name.
			if (area.gameObject.name == "Chapter1_LaneSwap")
			{
				continue;
			}

			this.newAreas.Add(area);
			// Each area is hidden and flagged as new now, so that FocusOnAllNewAreas can show it
			// later.
			area.SetAnimatorHide(true);
			area.SetAnimatorIsNew(true);
		}
	}

	/// <summary>
	/// For each new area, scrolls to it, waits for the scroll plus the pause, spawns it and then
	/// waits for the activation time. Afterwards it records all the areas as viewed and scrolls
	/// back to lastFocusArea. With the defaults and two areas, it takes 0.5 + 2 × 1.25 + 0.25 +
	/// 0.75 = 4 seconds.
	/// </summary>
	public IEnumerator FocusOnAllNewAreas(float initialWaitDuration = 0.5f, float scrollDuration = 0.5f, float postScrollWaitDuration = 0.25f, float activationDuration = 0.5f)
	{
		if (this.newAreas.IsNullOrEmpty())
		{
			yield break;
		}
		string[] locationList = new string[this.newAreas.Count];

		yield return new WaitForSeconds(initialWaitDuration);
		for (int i = 0; i < this.newAreas.Count; i++)
		{
			WorldmapArea area = this.newAreas[i];
			this.scrollRectFocus.FocusOnRectTransform(area.GetComponent<RectTransform>(), null, scrollDuration, true, ScrollRectFocus.LerpType.SmoothStep);

			Singleton<Brimedor.Sound>.Instance.PlayCloseWindow();
			yield return new WaitForSeconds(scrollDuration + postScrollWaitDuration);

			area.SetAnimatorHide(false);
			area.TriggerAnimatorSpawn();

			Singleton<Brimedor.Sound>.Instance.PlayUnlockLevel();
			yield return new WaitForSeconds(activationDuration);

			// This key matches the one that WorldmapChapterArea.IsNew checks, so recorded areas
			// are not new on the next visit.
			locationList[i] = "WorldmapArea." + area.gameObject.name;
			area.SetAnimatorIsNew(false);
		}

		Singleton<GameProgress>.Instance.AddLocationsViewed(LocationType.WorldMap, locationList);

		yield return new WaitForSeconds(postScrollWaitDuration);
		this.scrollRectFocus.FocusOnRectTransform(this.lastFocusArea, null, scrollDuration, true, ScrollRectFocus.LerpType.SmoothStep);
		Singleton<Brimedor.Sound>.Instance.PlayCloseWindow();
		yield return new WaitForSeconds(scrollDuration + postScrollWaitDuration);
	}

	/// <summary>
	/// Looks up the fixed special names first, then the event areas and then the chapter areas by
	/// game object name. The first match wins. The delays are passed by position, so postDelay
	/// becomes the wait after the scroll and activationDuration becomes the wait before done.
	/// </summary>
	public void ShowChapter(string entityName, float preDelay = 0.5f, float scrollDuration = 0.5f, float postDelay = 0.25f, float activationDuration = 0.5f, bool setAreaViewed = false)
	{
		WorldmapArea targetArea = null;

		if (entityName.Equals("VillageArea"))
		{
			targetArea = VillageArea;
		}
		if (entityName.Equals("LeagueArea"))
		{
			targetArea = LeagueArea;
		}
		if (entityName.Equals("ChallengesArea"))
		{
			targetArea = ChallengesArea;
		}
		if (entityName.Equals("BossArea"))
		{
			targetArea = BossArea;
		}

		foreach (var eventArea in EventAreas)
		{
			if (targetArea != null)
			{
				break;
			}
			if (eventArea.gameObject.name.Equals(entityName))
			{
				targetArea = eventArea;
				break;
			}
		}

		foreach (var chapterArea in ChapterAreas)
		{
			if (targetArea != null)
			{
				break;
			}
			if (chapterArea.gameObject.name.Equals(entityName))
			{
				targetArea = chapterArea;
				break;
			}
		}

		if (targetArea != null)
		{
			StartCoroutine(FocusOnArea(targetArea, null, preDelay, scrollDuration, postDelay, activationDuration, setAreaViewed));
		}
		else
		{
			// If no area matches, only an error is logged and nothing scrolls.
			Log.Error("Tutorial", "ShowChapter: did not find the target entity '" + entityName + "' specified in '"+ entityName + "'. Make sure the name of the entity is correct in TutorialRule and in the Worldmap-scene.");
		}
	}

	/// <summary>
	/// Waits, scrolls to the area, waits for the scroll plus the pause, and then fires the area's
	/// UpdatedInfo animation. It can record the area as viewed, then waits doneWaitDuration before
	/// it invokes the optional callback.
	/// </summary>
	public IEnumerator FocusOnArea(WorldmapArea targetArea, System.Action done = null, float initialWaitDuration = 0.2f, float scrollDuration = 0.3f, float postScrollWaitDuration = 0.25f, float doneWaitDuration = 0.25f, bool setAreaViewed = false)
	{
		yield return new WaitForSeconds(initialWaitDuration);

		Singleton<Brimedor.Sound>.Instance.PlayCloseWindow();
		this.scrollRectFocus.FocusOnRectTransform(targetArea.GetComponent<RectTransform>(), null, scrollDuration, true, ScrollRectFocus.LerpType.SmoothStep);
		yield return new WaitForSeconds(scrollDuration + postScrollWaitDuration);
		Singleton<Brimedor.Sound>.Instance.PlayUnlockLevel();
		targetArea.TriggerUpdatedInfo();
		if (setAreaViewed)
		{
			Singleton<GameProgress>.Instance.AddLocationViewed(LocationType.WorldMap, "WorldmapArea." + targetArea.gameObject.name);
		}

		yield return new WaitForSeconds(doneWaitDuration);

		if (done != null)
		{
			done();
		}
	}

	/// <summary>
	/// Area clicks set this value, so later focus sequences and returns to the map centre on the
	/// last clicked area.
	/// </summary>
	public void SetLastFocusArea(RectTransform area)
	{
		lastFocusArea = area;
	}

	void CheckIfLeagueAvailable()
	{
		// The league area's on or off state comes only from the league unlock conditions in the
		// rules.
		bool levelReached = GameProgressConditions.Check(Rules.Settings.League.LeagueUnlockConditions);

		LeagueArea.SetAvailable(levelReached);
	}
}
