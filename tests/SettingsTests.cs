using System;
using System.IO;
using Brimedor;
using Polyglot;
using TrollsModel.Push;
using UnityEngine;
using Xunit;

/// <summary>
/// Job 19: what the settings screen changes (language, music and sound volume, push types) is kept
/// in LocalSettings and read back after a restart.
/// </summary>
[Collection("Engine")]
public class SettingsTests : IDisposable
{
    readonly string data = Path.Combine(Path.GetTempPath(), "brimedor-settings-" + Guid.NewGuid().ToString("N"));

    public SettingsTests()
    {
        EngineLoop.Reset();
        EngineLoop.PersistentDataPath = data;
        Rules.LoadAllRules();
    }

    public void Dispose()
    {
        EngineLoop.Reset();
        Localization.Instance.SelectedLanguage = Language.English;
        if (Directory.Exists(data))
        {
            Directory.Delete(data, true);
        }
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
