using System.Collections.Generic;
using System.Linq;
using Brimedor;
using Brimedor.Campaign;
using Brimedor.StateMachine;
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
    /// The timers, templates and village entity the shipped rules hold for the screens that name them.
    /// </summary>
    [Fact]
    public void ChestShopChestSelectDailyEventAndUnlockOpenWithoutAnError()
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
        EngineLoop.Frame();

        Assert.DoesNotContain(logged, line => line.StartsWith("Error") || line.StartsWith("Exception"));
    }

    [Fact]
    public void SettingsListsItsRowsToTheLastFeedbackButton()
    {
        SceneService.LoadSettings((Camera)null);
        Assert.True(Until(() => IsCurrent("Settings")));
        Assert.DoesNotContain(logged, line => line.StartsWith("Error") || line.StartsWith("Exception"));

        Transform layout = SettingsPanel.Instance.Layout;
        layout.GetChild(layout.childCount - 1).GetComponent<Button>().onClick.Invoke();
        Assert.StartsWith("Log: Application.OpenURL: mailto:", logged.Last());
    }
}
