using System.Collections.Generic;
using System.Linq;
using Brimedor;
using Brimedor.Campaign;
using Brimedor.StateMachine;
using Brimedor.Village.UI;
using TrollsModel.Rules;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Screens of the game started as the example starts it, with what their scenes hold: the world
/// map's chapters, a chapter's level buttons, the settings' rows.
/// </summary>
[Collection("Engine")]
public class ScreenTests : ServerSession
{
    readonly List<string> logged = new List<string>();

    public ScreenTests()
    {
        StartTests.StartGame();
        Application.logMessageReceived += (text, stack, type) => logged.Add(type + ": " + text + (type == LogType.Exception ? stack : ""));
    }

    public override void Dispose()
    {
        base.Dispose();
        StartTests.ForgetScenes();
    }

    IEnumerable<string> Errors => logged.Where(line => line.StartsWith("Error") || line.StartsWith("Exception"));

    internal static bool IsCurrent(string scene)
    {
        return Resources.Load<SceneState>("SceneStates/" + scene).State.IsCurrentState;
    }

    [Fact]
    public void WorldMapChapterShowsItsLevelsAndTheFirstLeadsToTheArmyScreen()
    {
        VillageOverlay.Instance.ShowWorldMap();
        Assert.True(Until(() => IsCurrent("Worldmap")));

        Assert.Single(WorldMapPanel.Instance.ChapterAreas).Button.Button.onClick.Invoke();
        Assert.True(Until(() => IsCurrent("Chapter")));
        LevelButton[] buttons = Object.FindObjectsOfType<LevelButton>();
        Assert.Equal(Rules.Campaigns["Forest"].LevelNames, buttons.Select(button => button.Level.LevelRule.Name));

        buttons[0].Button.Button.onClick.Invoke();
        Assert.True(Until(() => IsCurrent("ArmySelection")));
        Assert.Empty(Errors);
    }

    [Fact]
    public void ClosingAScreenOverTheVillageLeavesTheVillageShown()
    {
        SceneService.LoadProfile(null);
        Assert.True(Until(() => IsCurrent("Profile")));

        Object.FindObjectsOfType<StackButton>().First(button => button.transform.root.name == "Profile").OnClick();
        Assert.True(Until(() => !IsCurrent("Profile")));
        Assert.True(IsCurrent("Village"));
    }

    /// <summary>
    /// The timers, templates and village entity the shipped rules hold for the screens that name
    /// them, and the registries' sprites and the counters' labels of the barracks, unit card and
    /// defeat screens.
    /// </summary>
    [Fact]
    public void ShopChestEventUnlockBarracksAndDefeatScreensOpenWithoutAnError()
    {
        SceneService.LoadChestShop(null);
        Assert.True(Until(() => IsCurrent("ChestShop")));
        SceneService.LoadChestSelect(null);
        Assert.True(Until(() => IsCurrent("ChestSelect")));
        SceneService.LoadDailyEvent();
        Assert.True(Until(() => IsCurrent("EventDaily")));
        // The unbuilt wizard tower, as its construction site's gizmo opens it.
        TrollsModel.Rules.UpgradeRule tower = Rules.Upgrades["WizardTower"];
        SceneService.LoadUnlock(null, tower, Upgrades.Instance.Upgrade(tower).Level);
        Assert.True(Until(() => IsCurrent("Unlock")));
        SceneService.LoadBarracks(null, TrollsModel.LocationType.Barracks);
        Assert.True(Until(() => IsCurrent("Barracks")));
        SceneService.LoadBarracksUpgrade(null, Rules.Upgrades["TrollFighterBrute"]);
        Assert.True(Until(() => IsCurrent("BarracksUpgrade")));
        SceneService.LoadDefeatPanel(null);
        Assert.True(Until(() => IsCurrent("LevelDefeat")));
        EngineLoop.Frame();

        Assert.Empty(Errors);
    }

    [Fact]
    public void SettingsListsItsRowsToTheLastFeedbackButton()
    {
        SceneService.LoadSettings((Camera)null);
        Assert.True(Until(() => IsCurrent("Settings")));
        Assert.Empty(Errors);

        Transform layout = SettingsPanel.Instance.Layout;
        layout.GetChild(layout.childCount - 1).GetComponent<Button>().onClick.Invoke();
        Assert.StartsWith("Log: Application.OpenURL: mailto:", logged.Last());
    }

    [Fact]
    public void LeagueEntranceOpensWhenTheLeagueTimerIsDue()
    {
        // The league's round changes now.
        ServerTimers.UpdateCalendar(Rules.ServerTimers.Keys.Select(name => new Brimedor.Db.DbTimer
            { _id = name, UpdateAt = name == "LeagueTicket" ? System.DateTime.UtcNow : System.DateTime.UtcNow.AddDays(1) }).ToList());
        SceneService.LoadLeagueEnterance(null);
        Assert.True(Until(() => IsCurrent("LeagueEnterance")));
        EngineLoop.Run(3);
        Assert.Empty(Errors);
    }
}

/// <summary>
/// The world map's areas and the chapter's ways out, on rules with a daily event on all year.
/// </summary>
[Collection("Engine")]
public class WorldMapTests : ServerSession
{
    public WorldMapTests() : base(LeagueTests.Resources())
    {
        StartTests.StartGame();
        // The event calendar, which the event areas read as the map opens (a run asks for it once an
        // hour; the statics keep the last run's hour).
        LeagueTests.UpdateCalendar();
        Assert.True(Until(() => Singleton<TimedEvents>.Instance.AllAvailableNow.Any()));
        VillageOverlay.Instance.ShowWorldMap();
        Assert.True(Until(() => ScreenTests.IsCurrent("Worldmap")));
    }

    public override void Dispose()
    {
        base.Dispose();
        StartTests.ForgetScenes();
    }

    static void Click(WorldmapArea area)
    {
        area.Button.Button.onClick.Invoke();
    }

    [Fact]
    public void ChapterLeadsBackToTheWorldMapAndToTheVillage()
    {
        WorldmapChapterArea forest = WorldMapPanel.Instance.ChapterAreas.First(area => area.CampaignName == "Forest");
        Click(forest);
        Assert.True(Until(() => ScreenTests.IsCurrent("Chapter")));

        LoadSceneButton[] buttons = Object.FindObjectsOfType<LoadSceneButton>();
        buttons.Single(button => button.scene == LoadSceneButton.LoadableScene.Worldmap).Selectable.onClick.Invoke();
        Assert.True(Until(() => ScreenTests.IsCurrent("Worldmap")));
        Assert.Equal(Resources.Load<SceneState>("SceneStates/Worldmap").State, UIStack.Stack.Peek());

        Click(forest);
        Assert.True(Until(() => ScreenTests.IsCurrent("Chapter")));
        buttons.Single(button => button.scene == LoadSceneButton.LoadableScene.Village).Selectable.onClick.Invoke();
        Assert.True(Until(() => ScreenTests.IsCurrent("Village")));
    }

    [Fact]
    public void DailyAreaOpensTheEventWhosePlayReachesTheArmyScreen()
    {
        Click(WorldMapPanel.Instance.EventAreas.Single(area => area.Category == TimedContentCategory.Daily));
        Assert.True(Until(() => ScreenTests.IsCurrent("EventDaily")));

        // Its Play button's handler.
        EventDailyPanel.Instance.PlayEvent();
        Assert.True(Until(() => ScreenTests.IsCurrent("ArmySelection")));
    }

    [Fact]
    public void ChallengesAreaOpensTheChallenges()
    {
        Click(WorldMapPanel.Instance.ChallengesArea);
        Assert.True(Until(() => ScreenTests.IsCurrent("Challenge")));
    }
}
