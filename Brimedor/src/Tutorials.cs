/*
 * Drives data-defined tutorials: it picks the next eligible TutorialRule for a location, plays it
 * and finishes it. Finding filters rules by location, sorts them by SortOrder and takes the first
 * whose timing and progress conditions pass. Playing sets the shared static CurrentTutorial,
 * starts the pre-event coroutine, runs the rule's action directly or through the panel for its
 * location, and records play times. Finishing hides the tutorial overlays, after PostDelay when
 * set, then either plays the post-event or clears CurrentTutorial. PlayAllTutorials waits while
 * CurrentTutorial is set, so clearing it is what lets the next tutorial start.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Brimedor;
using Brimedor.Army;
using Brimedor.Debug;
using Brimedor.StateMachine;
using Brimedor.Tutorial;
using Brimedor.Village;
using Brimedor.Village.Shop;
using Brimedor.Village.UI;
using TrollsModel;
using TrollsModel.Push;
using TrollsModel.Rules;
using TrollsModel.TutorialRules;
using UnityEngine;
using Object = UnityEngine.Object;
using Guide = Brimedor.Guide;
using Random = UnityEngine.Random;
using ActionId = TrollsModel.TutorialRules.ActionId;

public class Tutorials : Singleton<Tutorials> {
	public static TutorialRule CurrentTutorial;
	private static TutorialStep currentStep;
	public static bool IsPlayingTutorial { get { return CurrentTutorial != null; } }

	/// <summary>
	/// Last time a tutorial with a minimum delay was played. It starts at DateTime.MinValue, so the
	/// global guide delay check passes until such a tutorial has been played.
	/// </summary>
	private static DateTime LastGuideUTCTime = DateTime.MinValue;

	#region Complete

	/// <summary>
	/// With onlyCheckFirstLevel, completion means the first level of the first chapter of the
	/// Forest campaign is completed; otherwise it means the WizardTower upgrade level is at least
	/// 1.
	/// </summary>
	public static bool IsComplete(bool onlyCheckFirstLevel=false) {
		if (onlyCheckFirstLevel) {
			var forest = Rules.Campaigns.FindFirstOrDefault(x => x.Key == "Forest");
			var firstChapter = forest.Chapters[0];
			return Levels.IsCompleted(firstChapter.LevelNames[0]);
		}
		return Singleton<Upgrades>.Instance.UpgradeLevel("WizardTower") >= 1;
	}

	public static bool IsCurrentTutorial(LocationType location) {
		return CurrentTutorial != null && CurrentTutorial.Location == location;
	}

	public static bool IsCurrentActionId(ActionId action) {
		return CurrentTutorial != null && CurrentTutorial.Action != null && CurrentTutorial.Action.Id == action;
	}

	private static bool IsCurrentEntity(string entityName) {
		return CurrentTutorial.Action.Entity == entityName;
	}

	/// <summary>
	/// Matches location and action id; entityName is compared only when given, so a null entityName
	/// matches any entity.
	/// </summary>
	public static bool IsCurrentTutorialActionId(LocationType location, ActionId action, string entityName = null) {
		bool result = IsCurrentTutorial(location) && IsCurrentActionId(action);
		if (entityName !=null) {
			return result && IsCurrentEntity(entityName);
		}
		return result;
	}

	#endregion

	#region Finish

	public static void FinishCurrentTutorial() {
		Instance.FinishTutorial(CurrentTutorial);
	}

	public static void FinishCloseTutorial(LocationType location) {
		if (IsCurrentTutorialActionId(location, ActionId.Close)) {
			FinishCurrentTutorial();
		}
	}
	public static void FinishTutorialGuide(LocationType location) {
		if (IsCurrentTutorialGuide(location)) {
			FinishCurrentTutorial();
		}
	}


	/// <summary>
	/// Counts as a guide when the current tutorial at this location has a Guide action, or when its
	/// pre- or post-event carries a guide.
	/// </summary>
	private static bool IsCurrentTutorialGuide(LocationType type) {
		if (IsCurrentTutorial(type)) {
			if (IsCurrentActionId(ActionId.Guide)) {
				return true;
			}
			if (CurrentTutorial != null) {
				if (CurrentTutorial.PreEvent != null && CurrentTutorial.PreEvent.Guide != null) {
					return true;
				}
				if (CurrentTutorial.PostEvent != null && CurrentTutorial.PostEvent.Guide != null) {
					return true;
				}
			}
		}
		return false;
	}

	#endregion

	

	#region Find

	/// <summary>
	/// LocationType.None takes rules from every location. Example: if two rules with SortOrder 3
	/// and 1 both pass their conditions, the SortOrder 1 rule is returned. Returns null when debug
	/// settings skip tutorials or no rule qualifies.
	/// </summary>
	public static TutorialRule FindCurrentTutorial(LocationType location) {
		if (Singleton<DebugSettings>.HasInstance() && DebugSettings.Instance.SkipTutorials) {
			return null;
		}
		List<TutorialRule> tutorials = Rules.Tutorials.Values.Where(rule => location == LocationType.None || rule.Location == location).ToList();
		tutorials.Sort(CompareTutorialRule);
		TutorialRule result = tutorials.FindFirstOrDefault(CheckTutorialConditions);
		return result;
	}

	private static int CompareTutorialRule(TutorialRule x, TutorialRule y) {
		return x.SortOrder.CompareTo(y.SortOrder);
	}

	/// <summary>
	/// Per-session play times used for MinSessionDelayTime; kept only in memory, unlike the times
	/// stored in GameProgress.
	/// </summary>
	private static readonly Dictionary<string,DateTime> LastCompletedUtcTimes = new Dictionary<string, DateTime>();
	

	#endregion

	#region Finish

	/// <summary>
	/// A null tutorial is ignored, so FinishCurrentTutorial does nothing when no tutorial is
	/// playing.
	/// </summary>
	public void FinishTutorial(TutorialRule tutorial) {
		if (tutorial == null) {
			return;
		}
		if (tutorial.PostDelay > 0) {
			StartCoroutine(DoFinishTutorial(tutorial));
		} else {
			HideTutorial(tutorial);
		}
	}

	private IEnumerator DoFinishTutorial(TutorialRule tutorial) {
		if (tutorial.PostDelay > 0) {
			yield return new WaitForSeconds(tutorial.PostDelay);
		}
		HideTutorial(tutorial);
	}



	/// <summary>
	/// Tutorials whose action is Guide leave the guide open; every other tutorial closes it. With a
	/// post-event, CurrentTutorial stays set while that event plays, and the event can start a
	/// follow-up tutorial through PlayTutorial.
	/// </summary>
	private void HideTutorial(TutorialRule tutorial) {
		TutorialController.HideArrow();
		TutorialController.HideHandTap();
		TutorialController.HideHandDrag();
		TutorialController.HideFocus();
		TutorialController.EndForcing();

		if (tutorial.Action == null || tutorial.Action.Id != ActionId.Guide) {
			CloseGuide();
		}

		LogFinishTutorialEvent(tutorial);
		if (tutorial.PostEvent != null) {
			StartCoroutine(PlayEvent(tutorial.PostEvent));
		} else {
			CurrentTutorial = null;
		}
	}

	private static void LogFinishTutorialEvent(TutorialRule tutorial) {
		if (tutorial.AnalyticsId > 0) {
			AnalyticsService.LogEvent("FinishTutorial", "AnalyticsId", tutorial.AnalyticsId);
		}
	}

	#endregion

	#region Play

	/// <summary>
	/// Loops as a coroutine: it waits while a tutorial plays and while this location's guide is
	/// visible, then plays the next eligible rule. When no rule is found it calls finishedAction
	/// once and ends.
	/// </summary>
	public IEnumerator PlayAllTutorials(LocationType location, Action finishedAction = null) {
		while (true) {
			while (IsPlayingTutorial) {
				yield return null;
			}
			while (Guide.Instance.tutorialLocation == location && Guide.Instance.Content.activeSelf) {
				yield return null;
			}
			TutorialRule tutorial = FindCurrentTutorial(location);
			if (tutorial == null) {
				if (finishedAction !=  null) {
					finishedAction();
				}
				yield break;
			}
			PlayTutorial(tutorial);
		}
	}

	/// <summary>
	/// Does nothing when no rule qualifies or when debug settings skip tutorials.
	/// </summary>
	public void PlayTutorial(LocationType location) {
		TutorialRule tutorial = FindCurrentTutorial(location);
		if (tutorial != null) {
			if (DebugSettings.Instance.SkipTutorials) {
				return;
			}
			PlayTutorial(tutorial);
		}
	}

	/// <summary>
	/// Starts loading every chapter of the Tutorial campaign whose Index matches; a missing
	/// campaign is logged and nothing loads.
	/// </summary>
	public void StartChapter(int chapterIndex) {
		CampaignRule campaignRule = Rules.Campaigns.TryGetValue("Tutorial");
		if (campaignRule == null) {
			Log.Error("Tutorial", "Failed to find campaign named Tutorial.", null);
		}
		else {
			foreach (CampaignChapterRule chapterRule in campaignRule.Chapters) {
				if (chapterRule.Index == chapterIndex) {
					StartCoroutine(LoadCampaignChapter(chapterRule));
				} 
			}
		}
	}

	
	
	public void LoadGuide(TutorialRule tutorial, LocationType location, GuidePosition position) {
		// The guide receives FinishCurrentTutorial as its callback, which is how Guide actions get
		// finished.
		SceneService.LoadGuide(location, new GuideRule(tutorial.GuideLocalizationKey, true, true) { Position = position }, FinishCurrentTutorial);
	}

	public void LoadPush(TutorialRule tutorial, PushType push)
	{
		SceneService.LoadPush(Singleton<VillageOverlay>.Instance.VillageCamera, push, tutorial);
	}

	private void DoAction(TutorialRule tutorial, LocationType location) {

        // The first switch handles actions that don't depend on location and returns. Any other
        // action id falls through to the location switch, which hands the rule to that location's
        // panel or controller. The two local-push-data cases finish the tutorial at once.
        // StartChapter parses Entity as the chapter index, so "2" starts chapter 2.
        switch (tutorial.Action.Id) {
			case ActionId.PlayStage:
                PlayStage(tutorial.Action.Entity);
                LogFinishTutorialEvent(tutorial);
                return;

			case ActionId.StartChapter:
				StartChapter(int.Parse(tutorial.Action.Entity));
				LogFinishTutorialEvent(tutorial);
                return;

			case ActionId.Battle:
				LogFinishTutorialEvent(tutorial);
				return;

			case ActionId.Guide:
				LoadGuide(tutorial, location, GuidePosition.Center);
				LogFinishTutorialEvent(tutorial);
				return;

			case ActionId.AskForPush:
				LoadPush(tutorial, tutorial.Action.PushType);
				LogFinishTutorialEvent(tutorial);
				return;

			case ActionId.CollectLocalPushDataUpgrade:
				AvailableUpgradePanel.SelectAndCollect(this, LocalPushService.LocalPushDataUpgrade);
				LogFinishTutorialEvent(tutorial);
				FinishCurrentTutorial();
				return;

			case ActionId.SelectLocalPushDataUpgrade:
				AvailableUpgradePanel.Select(this, LocalPushService.LocalPushDataUpgrade);
				LogFinishTutorialEvent(tutorial);
                FinishCurrentTutorial();
                return;

			case ActionId.StartCutscene:
				TutorialController.ShowCutscene(tutorial);
				return;
        }



        switch (location) {
        case LocationType.Village:
	        VillageController.DoAction(tutorial, tutorial.Action);
	        break;
        
        case LocationType.WizardTower:
	        Singleton<EntityUpgradePanel>.Instance.DoAction(tutorial, tutorial.Action);
	        break;
        case LocationType.Barracks:
        case LocationType.Farm:
        case LocationType.ArcherTower:
	        Singleton<EntityUpgradePanel>.Instance.DoAction(tutorial, tutorial.Action);
            break;

		case LocationType.Unlock:
			Singleton<UnlockPanel>.Instance.DoAction(tutorial, tutorial.Action);
			break;
        
		case LocationType.Upgrade:
			Singleton<UpgradePanel>.Instance.DoAction(tutorial, tutorial.Action);
			break;

		case LocationType.Army:
			Singleton<ArmySelection>.Instance.DoAction(tutorial, tutorial.Action);
			break;

		case LocationType.Achievements:
			Singleton<NewAchievementPanel>.Instance.DoAction(tutorial, tutorial.Action);
			break;
        
        case LocationType.Campaign:
			Singleton<WorldMapPanel>.Instance.DoAction(tutorial, tutorial.Action);
            break;
        
        case LocationType.Battle:
            break;

        case LocationType.Chapter:
	        Singleton<Brimedor.Campaign.ChapterPanel>.Instance.DoAction(tutorial, tutorial.Action);
	        break;
        
        case LocationType.LeagueEnterance:
		        Singleton<LeagueEnterancePanel>.Instance.DoAction(tutorial, tutorial.Action);
		        break;

		   case LocationType.LeagueReward:
		        Singleton<Brimedor.Leagues.LeagueRewardPanel>.Instance.DoAction(tutorial, tutorial.Action);
		        break;
        }
    }

	/// <summary>
	/// CurrentTutorial is set before DoAction runs and makes IsPlayingTutorial true. The pre-event
	/// coroutine only starts here, so its delayed parts run after the action. Rules with
	/// MinDelayTime store the play time persistently, under DelayGroup when one is set and
	/// otherwise under the rule name, and they reset the global guide timer. MinSessionDelayTime
	/// uses the in-memory dictionary instead.
	/// </summary>
	public void PlayTutorial(TutorialRule tutorialRule) {
		CurrentTutorial = tutorialRule;

		if (tutorialRule.PreEvent != null) {
			StartCoroutine(PlayEvent(tutorialRule.PreEvent));
		}

		if (tutorialRule.Action != null) {
			DoAction(tutorialRule, tutorialRule.Location);
		}

		if (tutorialRule.MinDelayTime > 0) {
			if (!string.IsNullOrEmpty(tutorialRule.DelayGroup)) {
				GameProgress.Instance.Data.Tutorial.LastGroupCompletedUtcTimes[tutorialRule.DelayGroup] = Clock.UtcNow;
			} else {
				GameProgress.Instance.Data.Tutorial.LastCompletedUtcTimes[tutorialRule.Name] = Clock.UtcNow;
			}
			LastGuideUTCTime = Clock.UtcNow;
		}

		if (tutorialRule.MinSessionDelayTime > 0) {
			LastCompletedUtcTimes[tutorialRule.Name] = Clock.UtcNow;
		}
	}

	/// <summary>
	/// Runs the event's parts in order after its optional delay: the guide, then the world-map
	/// focus, then a chained tutorial looked up by name. An unknown tutorial name is skipped.
	/// </summary>
	private IEnumerator PlayEvent(TutorialEventRule tutorialEventRule) {
		if (tutorialEventRule.Delay > 0) {
			yield return new WaitForSeconds(tutorialEventRule.Delay);
		}

		if (tutorialEventRule.Guide != null) {
			OpenGuide(tutorialEventRule.Guide);
		}

		if (tutorialEventRule.WorldmapFocus != null) {
			Singleton<WorldMapPanel>.Instance.ShowChapter(tutorialEventRule.WorldmapFocus.TargetName, 
				tutorialEventRule.WorldmapFocus.PreScrollDelay, 
				tutorialEventRule.WorldmapFocus.ScrollDuration, 
				tutorialEventRule.WorldmapFocus.PostScrollDelay, 
				tutorialEventRule.WorldmapFocus.ActivationDuration, 
				tutorialEventRule.WorldmapFocus.SetTargetViewed);
		}

		if (!string.IsNullOrEmpty(tutorialEventRule.Tutorial)) {
			TutorialRule tutorialRule = Rules.Tutorials.TryGetValue(tutorialEventRule.Tutorial);
			if (tutorialRule != null) {
				PlayTutorial(tutorialRule);
			}
		}
	}
	
	#region GUIDE

	public void OpenGuide(GuideRule rule) {
		// Guides with an empty text key are not shown.
		if (!string.IsNullOrEmpty(rule.Textkey)) {
			SceneService.LoadGuide(LocationType.Village, rule);
		}
	}

	public void CloseGuide() {
		Guide.Off();
	}


	#endregion
	#endregion
	#region Play Actions

	/// <summary>
	/// Builds the generated level locally, then asks the server to select the stage and loads the
	/// game with Stage.Instance.Play once a response arrives. An unknown stage name only logs a
	/// warning.
	/// </summary>
	public void PlayStage(string stageName) {
		LevelRule levelRule = Levels.GetRule(stageName);
		if (levelRule == null) {
			Log.WarnNullRef("Tutorial", "levelRule named " + stageName + " in " + Levels.AllLevels().Count + " levels", this);
			return;
		}
		var request = new SelectStageRequest { 
			Name = levelRule.Name, 
			Reward = "Default", 
			PowerLevel =  levelRule.EnemyLevel,
			Tutorial = Levels.IsTutorial(levelRule) };
		GeneratedLevel generatedLevel = Singleton<Templates>.Instance.GenerateLevel(levelRule);
		Stage.Instance.UpdateGeneratedLevel(generatedLevel);
		LoginServer.Execute("Stage/Select", request, response => {
			SceneService.LoadGame(null, Stage.Instance.Play);
		});
    }


	/// <summary>
	/// The chapter loads between hiding and showing the game through the fade.
	/// </summary>
	private IEnumerator LoadCampaignChapter(CampaignChapterRule chapterRule) {
		yield return Singleton<FadeToBlack>.Instance.HideGame();
		SceneService.LoadChapter(chapterRule);
		yield return Singleton<FadeToBlack>.Instance.ShowGame();
	}

	#endregion

	#region Check Conditions

	/// <summary>
	/// Every check must pass, and a rule with no Conditions list never qualifies. Example: with
	/// MinSessionTime 60 and 45 seconds since Clock.UtcStart, the rule fails. For grouped rules,
	/// the group's last play time is checked against MinDelayTime, and the time since any delayed
	/// tutorial is checked against GlobalGuideDelay.
	/// </summary>
	private static bool CheckTutorialConditions(TutorialRule tutorialRule) {
		if (tutorialRule.MinSessionTime > 0) {
			double sessionTimeSeconds = (Clock.UtcNow - Clock.UtcStart).TotalSeconds;
			if (sessionTimeSeconds < tutorialRule.MinSessionTime) {
				return false;
			}
		}

		if (tutorialRule.MinDelayTime > 0) {
			double delaySeconds = (Clock.UtcNow - GameProgress.Instance.Data.Tutorial.LastCompletedUtcTimes.TryGetValue(tutorialRule.Name)).TotalSeconds;
			if (delaySeconds < tutorialRule.MinDelayTime) {
				return false;
			}
		}

		if (tutorialRule.MinSessionDelayTime > 0) {
			double sessionDelaySeconds = (Clock.UtcNow - LastCompletedUtcTimes.TryGetValue(tutorialRule.Name)).TotalSeconds;
			if (sessionDelaySeconds < tutorialRule.MinSessionDelayTime) {
				return false;
			}
		}

		if (!string.IsNullOrEmpty(tutorialRule.DelayGroup)) {
			double groupDelaySeconds =
				(Clock.UtcNow - GameProgress.Instance.Data.Tutorial.LastGroupCompletedUtcTimes.TryGetValue(tutorialRule.DelayGroup)).TotalSeconds;
			if (groupDelaySeconds < tutorialRule.MinDelayTime) {
				return false;
			}

			double lastGuideDelayTimeSeconds =
				(Clock.UtcNow - LastGuideUTCTime).TotalSeconds;
			if (lastGuideDelayTimeSeconds < Rules.Settings.Tutorial.GlobalGuideDelay) {
				return false;
			}
		}

		List<GameProgressConditionRule> conditions = tutorialRule.Conditions;
		return conditions != null && GameProgressConditions.Check(conditions);
	}

	#endregion
}
