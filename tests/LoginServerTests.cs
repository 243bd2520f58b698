/*
 * Checks the client's login against a game server run by the test. Logging in copies the server
 * account's currencies, upgrade levels and save game into the client's services, and a save game
 * changed on the client is uploaded. The ServerSession base starts the server and loads the rules,
 * and LogIn waits both for the login and for the account update after it. The later tests cover a
 * reply carrying an error, which leaves client and server amounts unchanged. They also cover a
 * server that stops and is restarted on the same port, and a required client version above the
 * client's, which keeps the client out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimedor;
using Brimedor.Db;
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;
using Xunit;

/// <summary>
/// The login, the save game kept on the server, an error reply, an unreachable server and an
/// outdated client, against the game-server stand-in.
/// </summary>
[Collection("Engine")]
public class LoginServerTests : ServerSession
{
    /// <summary>
    /// The account's currencies and upgrade levels are those the game's services hold.
    /// </summary>
    static void AssertServicesHold(GameServer.Account account)
    {
        // Only currencies on the server account are compared; any currency known only to the
        // client is not checked.
        foreach (var currency in account.Player.Currencies)
        {
            Assert.Equal(currency.Amount, Currencies.Get(currency._id));
        }
        foreach (var upgrade in account.Player.Upgrades)
        {
            // Single throws when the client lists the id twice or not at all, so a missing upgrade
            // fails as surely as a wrong level.
            Assert.Equal(upgrade.Level, Upgrades.CurrentUpgrades.Single(u => u.Id == upgrade._id).Level);
        }
    }

    [Fact]
    public void LoginBringsTheAccountIntoTheServices()
    {
        LogIn();
        var account = server.Account;
        // The kept id is what the next login sends, which is how it finds this same account again.
        Assert.Equal(account.Player._id, LoginSettings.PlayerId);
        AssertServicesHold(account);

        // The server changes the account; the next login, with the id kept, brings the change in.
        account.Gather(Currency.Gold, 250);
        var market = account.Player.Upgrades.FirstOrDefault(u => u._id == UpgradeId.Market);
        // The account may hold no Market entry yet; adding one lets the level change below apply
        // either way.
        if (market == null)
        {
            market = new DbUpgrade { _id = UpgradeId.Market };
            account.Player.Upgrades.Add(market);
        }
        market.Level += 2;
        // Save games travel as base64 protobuf of GameProgressData, the form Protobufs.ToData
        // reads back.
        account.Player.SaveGame = Protobufs.ToBase64String(new GameProgressData { AskedForFacebookLike = true });
        LogIn();

        // The same instance shows that the server looked the account up by the kept id instead of
        // making a new one.
        Assert.Same(account, server.Account);
        AssertServicesHold(account);
        Assert.True(GameProgress.Instance.AskedForFacebookLike);
    }

    [Fact]
    public void UnlockIdsWithoutARuleAreLeftOutAtLogin()
    {
        LogIn();
        // These ids go straight onto the server account without any rule check; the second login
        // must drop them rather than create unlocks whose Rule is null.
        server.Account.Player.Unlocks.AddRange(new[] { 9001, 9002 });
        LogIn();

        Assert.DoesNotContain(Unlocks.CurrentUnlocks, unlock => unlock.Rule == null);
        AssertServicesHold(server.Account);
    }

    [Fact]
    public void ChangedSaveGameIsUploadedAndComesBackAtTheNextLogin()
    {
        LogIn();
        GameProgress.Instance.AskedForFacebookLike = true;
        // The upload comes some frames after the change, so the server's copy is polled until it
        // decodes with the flag set.
        Assert.True(Until(() => server.Account.Player.SaveGame != null
            && Protobufs.ToData<GameProgressData>(server.Account.Player.SaveGame).AskedForFacebookLike));

        // Loading null clears the client's progress, so after the next login the flag can only
        // have come from the server's copy.
        GameProgress.Instance.Load(null);
        Assert.False(GameProgress.Instance.AskedForFacebookLike);
        LogIn();
        Assert.True(GameProgress.Instance.AskedForFacebookLike);
    }

    [Fact]
    public void ReplyWithAnErrorChangesNothing()
    {
        LogIn();
        // The order is gold, supply, gems, so index 2 is gems.
        var before = new[] { Currency.Gold, Currency.Supply, Currency.Gems }.Select(Currencies.Get).ToArray();
        string error = null;
        Action<string> failed = e => error = e;
        ServerRequestQueue.ServerErrorEvent += failed;
        try
        {
            // Asking for one more gem than the client holds makes the server refuse.
            Currencies.Remove(Currency.Gems, before[2] + 1);
            Assert.True(Until(() => error != null));
            EngineLoop.Run(2);
        }
        finally
        {
            // The event is static, so the handler is removed here or it would keep catching errors
            // in later tests.
            ServerRequestQueue.ServerErrorEvent -= failed;
        }
        Assert.Contains("Not enough Gems", error);
        Assert.Equal(before, new[] { Currency.Gold, Currency.Supply, Currency.Gems }.Select(Currencies.Get).ToArray());
        Assert.Equal(before[2], server.Account.Amount(Currency.Gems));
    }

    [Fact]
    public void UnreachableServerIsTriedAgainUntilItAnswers()
    {
        LogIn();
        var availability = new List<bool>();
        Action<bool> seen = availability.Add;
        ServerRequestQueue.ServerAvailableEvent += seen;
        try
        {
            // With the server stopped, the upload fails and the queue reports false through
            // ServerAvailableEvent.
            server.Stop();
            LoginServer.Instance.UploadSaveGame("AAAA");
            Assert.True(Until(() => availability.Contains(false)));

            var account = server.Account;
            // A new server on the old port with the same account, so the queue's retries reach it
            // at the unchanged URL.
            server = new GameServer.Server(new Uri(server.Url).Port, server.Rules, "1.0") { Account = account };
            server.Start();
            // The server keeps the save game before it answers; the client sees the answer after.
            Assert.True(Until(() => account.Player.SaveGame == "AAAA" && availability.Contains(true)));
        }
        finally
        {
            ServerRequestQueue.ServerAvailableEvent -= seen;
        }
        // Exactly one false and then one true: retries made while the server is down must not
        // report again.
        Assert.Equal(new[] { false, true }, availability);
    }

    [Fact]
    public void OutdatedClientIsNotLetIn()
    {
        // Set before logging in, so the very first reply refuses this client.
        server.RequiredClientVersion = "99.0";
        var login = LoginServer.Instance.LoginPlayer();
        LoginServer.Instance.StartCoroutine(login);
        Assert.True(Until(() => LoginServer.RequiredVersion != null && LoginServer.RequiredVersion.Major == 99));
        EngineLoop.Run(5);
        Assert.False(ClientVersion.IsValid);
        Assert.False(LoginServer.LoggedIn);
    }
}
