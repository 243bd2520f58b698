using System;
using System.Linq;
using Brimedor;
using Example;
using TrollsModel.Rules;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 18 (the warchief: experience, looks, name; several accounts) and 24 (social links) against
/// the game-server stand-in.
/// </summary>
[Collection("Engine")]
public class AccountJobsTests : ServerSession
{
    public override void Dispose()
    {
        Social.SignIn(null, null);
        base.Dispose();
    }

    [Fact]
    public void PlayGamesSignInLinksTheAccountAndSignOutUnlinksIt()
    {
        LogIn();
        var linked = server.Account;
        Social.SignIn("g1", "Gamer");
        PlayGamesService.Instance.Login();
        Assert.True(Until(() => linked.SocialIds.ContainsKey("PlayGames")));

        // Another device signed in to the same player gets the linked account.
        LoginSettings.PlayerId = string.Empty;
        LogIn();
        Assert.Equal(linked.Player._id, LoginServer.Instance.Account._id);
        Assert.Equal(linked.Player._id, LoginSettings.PlayerId);

        PlayGamesService.Instance.Logout();
        Assert.True(Until(() => !linked.SocialIds.ContainsKey("PlayGames")));
        LoginSettings.PlayerId = string.Empty;
        LogIn();
        Assert.NotEqual(linked.Player._id, LoginServer.Instance.Account._id);
    }

    [Fact]
    public void AccountOfAnotherDeviceIsOfferedAtTheStartAndTheChosenOneIsPlayed()
    {
        var stored = PlayerPrefs.GetString("LoginSettings");
        var updated = false;
        Action update = () => updated = true;
        LoginServer.AccountUpdated += update;
        LogIn();
        // The login's league request answered, the player id kept on the device.
        Assert.True(Until(() => updated && PlayerPrefs.GetString("LoginSettings") != stored));
        LoginServer.AccountUpdated -= update;
        var own = server.Account;
        var other = new GameServer.Account(server.Rules, DateTime.UtcNow);
        other.SocialIds["PlayGames"] = "g1";
        other.Gather(Currency.Gems, 70);
        server.OtherAccounts.Add(other);

        // The game started again on this device, signed in to the player the other device linked.
        EngineLoop.Reset();
        StartTests.ForgetScenes();
        typeof(Rules).GetProperty("State").SetValue(null, LoadedState.NotLoaded);
        typeof(LoginServer).GetProperty("LoggedIn").SetValue(null, false);
        Social.SignIn("g1", "Gamer");
        try
        {
            Host.Start();
            Assert.True(Until(() => LoginServer.HasInstance() && LoginServer.Instance.MultipleAccounts != null));
            Assert.Equal(new[] { own.Player._id, other.Player._id }, LoginServer.Instance.MultipleAccounts.Select(p => p._id));

            // What the account selection panel does with the player's choice.
            var chosen = LoginServer.Instance.MultipleAccounts[1];
            LoginServer.Instance.SelectedAccount = chosen;
            LoginServer.Instance.SelectAccount(chosen);
            Assert.True(Until(Host.InVillage));
        }
        finally
        {
            StartTests.ForgetScenes();
        }

        Assert.Equal(other.Player._id, LoginServer.Instance.Account._id);
        Assert.Equal(other.Player._id, LoginSettings.PlayerId);
        Assert.Equal(other.Amount(Currency.Gems), Currencies.Get(Currency.Gems));
        Assert.True(Until(() => server.Account == other));
    }
}
