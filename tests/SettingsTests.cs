using System;
using Brimedor;
using Polyglot;
using TrollsModel.Push;
using UnityEngine;
using Xunit;

/// <summary>
/// What the settings screen changes (language, music and sound volume, push types) is kept in
/// LocalSettings and read back after a restart.
/// </summary>
[Collection("Engine")]
public class SettingsTests : EngineSession
{
    public SettingsTests()
    {
        Rules.LoadAllRules();
    }

    public override void Dispose()
    {
        Localization.Instance.SelectedLanguage = Language.English;
        base.Dispose();
    }

    static LocalSettings Loaded()
    {
        var settings = LocalSettings.Instance;
        Assert.True(EngineLoop.RunUntil(() => settings.Loaded, 100));
        return settings;
    }

    [Fact]
    public void ChangesAreKeptAfterARestart()
    {
        var settings = Loaded();
        // What SettingsPanel's handlers store; the table shipped holds English only, so the
        // language is not selected in Polyglot first.
        settings.Language = (int)Language.German;
        Music.Instance.Volume = 0.25f;
        Sound.Instance.SfxVolume = 0.5f;
        settings.SetPushEnabled(PushType.HarvestGold, true);
        EngineLoop.Frame();

        EngineLoop.Reset();
        settings = Loaded();

        Assert.Equal((int)Language.German, settings.Language);
        Assert.Equal(Language.German, Localization.Instance.SelectedLanguage);
        Assert.Equal(0.25f, Music.Instance.Volume);
        Assert.Equal(0.5f, settings.SfxVolume);
        Assert.True(settings.IsPushEnabled(PushType.HarvestGold));
        Assert.False(settings.IsPushEnabled(PushType.HarvestGems));
    }
}
