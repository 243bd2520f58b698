using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Brimedor;
using Brimedor.StateMachine;
using Example;
using UnityEngine;
using Xunit;

/// <summary>
/// The start on the data the game ships: its rule set loads clean, and the game started as the
/// example starts it logs in to the server stand-in, loads the rules and the save game, opens the
/// village and runs what the village shows on entry; the example plays its first level to a win.
/// </summary>
[Collection("Engine")]
public class StartTests : EngineSession
{
    readonly List<string> errors = new List<string>();

    public StartTests()
    {
        ForgetScenes();
        Application.logMessageReceived += (text, stack, type) =>
        {
            if (type == LogType.Error || type == LogType.Exception || type == LogType.Assert)
            {
                errors.Add(text);
            }
        };
    }

    public override void Dispose()
    {
        base.Dispose();
        ForgetScenes();
    }

    /// <summary>
    /// The game's statics outlive the engine reset: the scenes and state machines one test loaded
    /// would stand in for those the next one loads, and its screens' handlers and stack would stay.
    /// </summary>
    internal static void ForgetScenes()
    {
        FSMService.FsmDescs.Clear();
        ((IList)typeof(SceneService).GetField("scenes", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).Clear();
        BattleWorld.ForgetEventHandlers();
        Currencies.AnyCurrencyChanged = null;
        FSMService.StateChanged = null;
        UIStack.Stack.Stack.Clear();
        typeof(FSMSTack<IPanel>).GetField("StackChanged", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(UIStack.Stack, null);
    }

    /// <summary>
    /// The game started anew as the example starts it, on this device (its PlayerPrefs kept).
    /// </summary>
    internal static void Restart()
    {
        EngineLoop.Reset();
        ForgetScenes();
        typeof(Rules).GetProperty("State").SetValue(null, LoadedState.NotLoaded);
        typeof(LoginServer).GetProperty("LoggedIn").SetValue(null, false);
        Host.Start();
    }

    /// <summary>
    /// The game started anew, up to the village.
    /// </summary>
    internal static void StartGame()
    {
        Restart();
        Assert.True(ServerSession.Until(Host.InVillage));
    }

    [Fact]
    public void ShippedRulesLoadWithoutAnError()
    {
        Rules.LoadAllRules();

        Assert.Empty(errors);
        Assert.Equal(LoadedState.Loaded, Rules.State);
        Assert.Equal("Forest", Rules.Settings.GameContent.DefaultCampaign);
        Assert.Equal(new[] { "Forest1_1" }, Rules.Campaigns["Forest"].LevelNames);
        Assert.Equal(TrollsModel.Rules.UpgradeId.TrollFighterBrute, Rules.Upgrades["TrollFighterBrute"].UpgradeId);
        Assert.NotNull(Rules.Upgrades["UltimateRagnarok"]);
        Assert.Empty(Rules.Achievements);
    }

    /// <summary>
    /// Runs the game's part against a server stand-in of its own, reading the shipped rules.
    /// </summary>
    private static void AgainstTheServer(Action<GameServer.Server> play)
    {
        var server = new GameServer.Server(ServerSession.FreePort(), new GameServer.RuleFiles(Path.Combine(EngineLoop.ResourcesPath, "Rules")), "1.0");
        server.Start();
        Environment.SetEnvironmentVariable(RestTools.BaseUrlVariable, server.Url);
        try
        {
            play(server);
        }
        finally
        {
            server.Stop();
            Environment.SetEnvironmentVariable(RestTools.BaseUrlVariable, null);
        }
    }

    [Fact]
    public void StartedAgainstTheServerTheGameReachesTheVillageAndRunsItsEntry()
    {
        AgainstTheServer(server =>
        {
            StartGame();
            Assert.True(LoginServer.LoggedIn);
            Assert.Equal(server.Account.Player._id, LoginServer.Instance.Account._id);
            Assert.True(Rules.IsLoaded);
            Assert.Equal(Resources.Load<SceneState>("SceneStates/Village").State.State, FSMService.FSMByName("MainFSM").CurrentState);

            // Started again with a day of daily gems bought: VillageController's entry sequence runs
            // to its last step, the daily gems.
            server.Account.DailyGemsDaysLeft = 1;
            StartGame();
            Assert.True(ServerSession.Until(() => Resources.Load<SceneState>("SceneStates/DailyCurrency").State.IsCurrentState));
        });
    }

    [Fact]
    public void TheStartWinsItsFirstLevelAndTheVictoryShowsTheTrollsLost()
    {
        AgainstTheServer(server =>
        {
            Assert.Equal(0, Program.Main(new string[0]));
            var trollsLost = (ContentPanel)typeof(LevelVictoryPanel).GetField("trollsLostContent", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(LevelVictoryPanel.Instance);
            Assert.True(trollsLost.Content.activeSelf);
        });
    }
}
