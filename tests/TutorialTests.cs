using System;
using System.Collections.Generic;
using Brimedor;
using Brimedor.StateMachine;
using Prime31;
using TrollsModel;
using TrollsModel.Rules;
using TrollsModel.TutorialRules;
using UnityEngine;
using Xunit;

/// <summary>
/// A tutorial rule's action, then its post event leading to the next tutorial; each is recorded in
/// GameProgress and so not played again. Finishing one reaches analytics. A panel opened is recorded
/// as viewed, which tutorials wait on; the first-start tutorial's stage is played against the
/// game-server stand-in.
/// </summary>
[Collection("Engine")]
public class TutorialTests : ServerSession
{
    public TutorialTests()
    {
        Rules.Tutorials["TestIntro"] = Tutorial("TestIntro", 1, new TutorialEventRule { Tutorial = "TestNext" });
        Rules.Tutorials["TestNext"] = Tutorial("TestNext", 2, null);
        GameProgress.Instance.Load(Protobufs.ToBase64String(new GameProgressData()));
        Assert.True(EngineLoop.RunUntil(() => LocalSettings.Instance.Loaded, 100));
    }

    public override void Dispose()
    {
        Rules.Tutorials.Remove("TestIntro");
        Rules.Tutorials.Remove("TestNext");
        Tutorials.CurrentTutorial = null;
        base.Dispose();
        StartTests.ForgetScenes();
    }

    static TutorialRule Tutorial(string name, int sortOrder, TutorialEventRule postEvent)
    {
        return new TutorialRule
        {
            Name = name,
            SortOrder = sortOrder,
            AnalyticsId = sortOrder,
            Location = LocationType.Village,
            MinDelayTime = 3600,
            Conditions = new List<GameProgressConditionRule>(),
            Action = new TutorialActionRule { Id = ActionId.Battle },
            PostEvent = postEvent
        };
    }

    [Fact]
    public void ActionsRunInOrderAndTheTutorialIsMarkedDone()
    {
        var done = GameProgress.Instance.Data.Tutorial.LastCompletedUtcTimes;

        Tutorials.Instance.PlayTutorial(LocationType.Village);
        Assert.Equal("TestIntro", Tutorials.CurrentTutorial.Name);
        Assert.True(done.ContainsKey("TestIntro"));
        Assert.False(done.ContainsKey("TestNext"));

        // Finishing it runs its post event, which plays the next one.
        Tutorials.FinishCurrentTutorial();
        EngineLoop.Frame();
        Assert.Equal("TestNext", Tutorials.CurrentTutorial.Name);
        Assert.True(done.ContainsKey("TestNext"));

        Tutorials.FinishCurrentTutorial();
        Assert.Null(Tutorials.CurrentTutorial);
        Assert.Null(Tutorials.FindCurrentTutorial(LocationType.Village));
    }

    [Fact]
    public void FinishingATutorialIsLoggedToAnalytics()
    {
        FlurryAnalytics.Recorded.Clear();
        Tutorials.Instance.PlayTutorial(LocationType.Village);
        Tutorials.FinishCurrentTutorial();
        Assert.Contains(FlurryAnalytics.Recorded, call => call.Contains("FinishTutorial") && call.Contains("AnalyticsId"));
    }

    [Fact]
    public void OpenedPanelIsRecordedAsViewed()
    {
        StartTests.StartGame();
        var viewed = new GameProgressConditionRule { Type = GameProgressConditionType.ViewedLocation, Location = LocationType.Connection };
        Assert.False(GameProgressConditions.Check(viewed));

        SceneService.LoadConnection();
        Assert.True(Until(() => Resources.Load<SceneState>("SceneStates/Connection").State.IsCurrentState));
        Assert.Contains(LocationType.Connection, GameProgress.Instance.Data.LocationsViewed);
        Assert.True(GameProgressConditions.Check(viewed));
    }

    [Fact]
    public void FirstStartTutorialsStageEndsWithItsReward()
    {
        LogIn();
        // The shipped rules hold no tutorial stage; their first level stands in for one.
        Rules.Levels["Forest1_1"].Tutorial = true;
        var experience = Warchief.WarchiefExperience;
        var stageId = LoginServer.CurrentStage._id;

        // The tutorial's action selects the stage as a tutorial's and loads the game, which has
        // no fight button to start it; the stage won then ends it.
        Tutorials.Instance.PlayStage("Forest1_1");
        Assert.True(Until(() => LoginServer.CurrentStage._id != stageId));
        Execute("Stage/End", new EndStageRequest { CurrentStageId = LoginServer.CurrentStage._id, ArmyUnits = new List<int>(), ArmySpells = new List<int>(), Stars = 3 });

        Assert.Equal(experience + server.Rules.Experience(ExperienceEventType.LevelWon), Warchief.WarchiefExperience);
    }
}
