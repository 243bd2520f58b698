/*
 * Checks that LoginSettings stores the player id in PlayerPrefs under "LoginSettings" as a
 * protobuf record holding an encrypted id for each deployment. It also checks that the id reads
 * back after the engine resets, and that a stored id which cannot be decrypted reads as an empty
 * string.
 */
using System;
using TrollsModel;
using UnityEngine;
using Xunit;

/// <summary>
/// The player id kept in PlayerPrefs by LoginSettings, encrypted.
/// </summary>
[Collection("Engine")]
public class LoginSettingsTests : EngineSession
{
    static LoginSettings Loaded()
    {
        var settings = LoginSettings.Instance;
        // Settings load over several frames; PlayerId is only used after Loaded turns true.
        Assert.True(EngineLoop.RunUntil(() => settings.Loaded, 100));
        return settings;
    }

    [Fact]
    public void PlayerIdIsStoredEncryptedAndReadsBackAfterARestart()
    {
        Loaded();
        LoginSettings.PlayerId = "4f1c2b9a7d";
        // The write lands on a later frame, so the test waits until PlayerPrefs holds a value.
        Assert.True(EngineLoop.RunUntil(() => PlayerPrefs.GetString("LoginSettings") != string.Empty, 100));

        var stored = Protobufs.ToData<LoginSettingsData>(PlayerPrefs.GetString("LoginSettings"));
        var cipher = stored.PlayerIds[LoginSettings.Deployment];
        Assert.DoesNotContain("4f1c2b9a7d", cipher);
        // Salt, IV and one 256-bit block of Rijndael, in base64.
        Assert.Equal(96, Convert.FromBase64String(cipher).Length);

        // Reset acts as a restart: the next load can read only what PlayerPrefs kept.
        EngineLoop.Reset();
        Loaded();
        Assert.Equal("4f1c2b9a7d", LoginSettings.PlayerId);
    }

    [Fact]
    public void UnreadableStoredIdReadsAsNone()
    {
        var settings = Protobufs.ToBase64String(new LoginSettingsData { PlayerId = "not a cipher" });
        PlayerPrefs.SetString("LoginSettings", settings);
        Loaded();
        Assert.Equal(string.Empty, LoginSettings.PlayerId);
    }
}
