using System;
using System.Collections.Generic;
using System.Linq;
using Brimedor;
using Brimedor.Db;
using Example;
using TrollsModel.Rules;
using UnityEngine;
using Xunit;

/// <summary>
/// Mail, the warchief (experience, looks, name; several accounts) and social links against the
/// game-server stand-in.
/// </summary>
[Collection("Engine")]
public class AccountTests : ServerSession
{
    public override void Dispose()
    {
        Social.SignIn(null, null);
        base.Dispose();
    }

    [Fact]
    public void WonStageRaisesTheWarchiefWhoseLooksAndNameAreKept()
    {
        LogIn();
        server.Account.Player.Warchief.Experience = 90;
        LogIn();
        Assert.Equal(1, Warchief.WarchiefLevel);

        // The level's win, as the level button, the fight button and the stage send it.
        Execute("Stage/Select", new SelectStageRequest { Name = "Forest1_1", Reward = "Default", PowerLevel = 1 });
        EndStage(3);
        Assert.Equal(90 + server.Rules.Experience(ExperienceEventType.LevelWon), Warchief.WarchiefExperience);
        Assert.Equal(2, Warchief.WarchiefLevel);
        Assert.True(Warchief.UnhandledLevelUp);

        var profile = Singleton<Brimedor.Village.UI.ProfileDataSource>.Instance;
        var renamed = false;
        Action rename = () => renamed = true;
        LoginServer.PlayerNameChanged += rename;
        profile.IconIndex = 2;
        profile.ColorIndex = 1;
        profile.UserName = "Ragnhild";
        Assert.True(Until(() => renamed));
        LoginServer.PlayerNameChanged -= rename;
        Assert.Equal("Ragnhild", LoginServer.AccountName);
        LogIn();
        Assert.Equal(new[] { 2, 1 }, new[] { profile.IconIndex, profile.ColorIndex });
        Assert.Equal("Ragnhild", LoginServer.PlayerName);
        Assert.Equal(1, LoginServer.AccountRenameCount);
    }

    /// <summary>
    /// Starts the selected stage and ends it with the stars, as the fight button and the stage do.
    /// </summary>
    internal static void EndStage(int stars)
    {
        Execute("Stage/Start", ServerRequest.Default);
        Execute("Stage/End", new EndStageRequest
        {
            CurrentStageId = LoginServer.CurrentStage._id,
            ArmyUnits = new List<int> { Rules.Upgrades["TrollFighterBrute"].Id },
            ArmySpells = new List<int>(),
            Stars = stars,
        });
    }

    [Fact]
    public void MailIsFetchedReadAndItsGemsCollected()
    {
        LogIn();
        server.Account.Mails.Add(new DbMail
        {
            _id = "welcome",
            Created = DateTime.UtcNow,
            ValidTo = DateTime.UtcNow.AddDays(7),
            Subject = "Welcome",
            Currencies = new List<DbMailCurrency> { new DbMailCurrency { Currency = Currency.Gems, Amount = 25 } },
            Collectable = true,
        });
        var gems = Currencies.Get(Currency.Gems);

        // What the mail panel does: fetch (a new mailbox fetches at once), read the mail opened,
        // collect it.
        Mailbox.CheckMailbox();
        Assert.True(Until(() => Mailbox.Get("welcome") != null));
        var mail = Mailbox.Get("welcome");
        Assert.False(mail.Read);
        Assert.Equal(1, Mailbox.NotificationCount);

        var answers = 0;
        Mailbox.ReadMail("welcome", response => answers++);
        Assert.True(Until(() => answers == 1));
        Assert.True(mail.Read);
        Assert.True(mail.Collectable);
        Mailbox.CollectMailContent("welcome", response => answers++);
        Assert.True(Until(() => answers == 2));
        Assert.True(mail.Collected);
        Assert.Equal(0, Mailbox.NotificationCount);
        Assert.Equal(gems + 25, Currencies.Get(Currency.Gems));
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
        LogIn();
        // The player id kept on the device.
        Assert.True(Until(() => PlayerPrefs.GetString("LoginSettings") != stored));
        var own = server.Account;
        var other = new GameServer.Account(server.Rules, DateTime.UtcNow);
        other.SocialIds["PlayGames"] = "g1";
        other.Gather(Currency.Gems, 70);
        other.Player.Warchief.Level = 4;
        server.OtherAccounts.Add(other);

        // The game started again on this device, signed in to the player the other device linked.
        Social.SignIn("g1", "Gamer");
        try
        {
            StartTests.Restart();
            Assert.True(Until(() => LoginServer.HasInstance() && LoginServer.Instance.MultipleAccounts != null));
            Assert.Equal(new[] { own.Player._id, other.Player._id }, LoginServer.Instance.MultipleAccounts.Select(p => p._id));
            // Each row of the account selection shows its own account's warchief.
            Assert.True(Until(() => UnityEngine.Object.FindObjectsOfType<AccountEntry>().Any(row => row.CurrentWarchiefLevel.text == "Warchief level: 4")));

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
