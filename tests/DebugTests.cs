/*
 * Checks two debug paths. DebugLibrary.Reset, given one engine frame, raises GameProgress.Reset
 * once and leaves progress with no experience, playtime, tips or tutorial times but with a set
 * creation time. The start-push values written to DebugSettings show up in the local settings'
 * debug data. Rules are loaded in the constructor before each test.
 */
using System;
using Brimedor.Debug;
using TrollsModel;
using UnityEngine;
using Xunit;

/// <summary>
/// The cheat panel's "Clear Save Game" (DebugLibrary.Reset) leaves a fresh save game.
/// </summary>
[Collection("Engine")]
public class DebugTests : EngineSession
{
    public DebugTests()
    {
        Rules.LoadAllRules();
    }

    [Fact]
    public void ClearSaveGameLeavesAFreshGameProgress()
    {
        var played = new GameProgressData { Experience = 1200, TotalSecondsPlayed = 3600 };
        played.TipsViewed.Add("Tip.Mojo");
        // Each field set here is checked below to be cleared by the reset.
        played.Tutorial.LastCompletedUtcTimes["Intro"] = DateTime.UtcNow;
        GameProgress.Instance.Load(Protobufs.ToBase64String(played));
        var resets = 0;
        Action onReset = () => resets++;
        GameProgress.Reset += onReset;

        DebugLibrary.Reset();
        EngineLoop.Frame();
        // The handler is removed right after the frame, so the count covers this reset only.
        GameProgress.Reset -= onReset;

        var data = GameProgress.Instance.Data;
        Assert.Equal(1, resets);
        Assert.Equal(0, data.Experience);
        Assert.Equal(0, data.TotalSecondsPlayed);
        Assert.Empty(data.TipsViewed);
        Assert.Empty(data.Tutorial.LastCompletedUtcTimes);
        Assert.NotEqual(default(DateTime), data.UtcCreatedTime);
    }

    [Fact]
    public void VillagePanelStoresTheStartPush()
    {
        // Local settings must finish loading, within the limit of 100, before the debug settings
        // are written into them.
        Assert.True(EngineLoop.RunUntil(() => LocalSettings.Instance.Loaded, 100));

        // What DebugVillagePanel's dropdowns store.
        DebugSettings.Instance.StartPushType = TrollsModel.Push.PushType.HarvestGold;
        DebugSettings.Instance.StartUpgradeName = "Slinger";

        var push = LocalSettings.Instance.Data.Debug.StartPushData;
        Assert.Equal(TrollsModel.Push.PushType.HarvestGold, push.Type);
        Assert.Equal("Slinger", push.UpgradeName);
    }
}
