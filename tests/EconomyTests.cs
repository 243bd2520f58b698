/*
 * Checks the client's economy requests end to end against a GameServer built from
 * EconomyWorld.Resources. A test seeds server.Account through Account() before LogIn, so the
 * client starts from that state. It then sends a request and runs frames with Replied or Until
 * until the client shows the answer or an error arrives. The tests cover buying and unlocking
 * upgrades, gold shortfalls paid in gems, harvest capped by storage, potions, the wizard tower,
 * chests, offers and receipts, daily gems and promo codes. The amounts asserted start from 500
 * gold and 30 gems.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimedor;
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>
/// Each request from the game's own service, through the server stand-in, back into the client's
/// state, on the rules of EconomyWorld.
/// </summary>
[Collection("Engine")]
public class EconomyTests : ServerSession
{
    public EconomyTests() : base(EconomyWorld.Resources)
    {
    }

    static Upgrade Upgrade(UpgradeId id)
    {
        // Single throws when the id is missing or appears twice, so a wrong id fails the test at
        // once.
        return Upgrades.CurrentUpgrades.Single(u => u.Id == id);
    }

    /// <summary>
    /// The server's account, made before the client logs in to it.
    /// </summary>
    GameServer.Account Account()
    {
        // A new account replaces any earlier one and takes its time from the server clock.
        server.Account = new GameServer.Account(server.Rules, server.Now());
        // The client's player id points at this account, so the next LogIn loads it.
        LoginSettings.PlayerId = server.Account.Player._id;
        return server.Account;
    }

    /// <summary>
    /// Sends the requests and runs frames until the client's state shows the server's answer.
    /// </summary>
    static void Replied(Action send, Func<bool> answered)
    {
        string error = null;
        // The server's error message becomes the failure text if the answer never comes.
        Action<string> failed = e => error = e;
        ServerRequestQueue.ServerErrorEvent += failed;
        try
        {
            send();
            Assert.True(Until(answered), error);
        }
        finally
        {
            // Removing the handler in finally keeps a failed assert from leaving it subscribed for
            // later tests.
            ServerRequestQueue.ServerErrorEvent -= failed;
        }
    }

    [Fact]
    public void BoughtAndUnlockedUpgradesComeBackRaised()
    {
        // Twelve shards is more than the 10 that unlock this troll.
        Account().Upgrade(UpgradeId.TrollShamanLightning).Shards = 12;
        LogIn();
        var collected = new List<UpgradeId>();
        Action<Upgrade> seen = u => collected.Add(u.Id);
        Upgrades.UpgradeCollected += seen;
        try
        {
            Replied(() => Upgrades.Instance.BuyUpgrade(Upgrade(UpgradeId.GoldMine1)), () => collected.Contains(UpgradeId.GoldMine1));
            Replied(() => Upgrades.Instance.Unlock(Upgrade(UpgradeId.TrollShamanLightning)), () => collected.Contains(UpgradeId.TrollShamanLightning));
        }
        finally
        {
            Upgrades.UpgradeCollected -= seen;
        }

        Assert.Equal(2, Upgrade(UpgradeId.GoldMine1).Level);
        // The level bought for 100 gold takes the starting 500 down to 400.
        Assert.Equal(400, Currencies.Get(Currency.Gold));
        var shaman = Upgrade(UpgradeId.TrollShamanLightning);
        // Unlocking uses 10 of the 12 shards, leaving 2, at level 1 with 1 star.
        Assert.Equal(new[] { 1, 1, 2 }, new[] { shaman.Level, shaman.Stars, shaman.Shards });
    }

    [Fact]
    public void BuyingWithTooLittleGoldAndGemsChangesNothing()
    {
        var account = Account();
        // This leaves 50 gold.
        account.Spend(Currency.Gold, 450);
        // This leaves 0 gems. With 50 gold, the missing 50 for the 100-gold level has to come from
        // gems, and there are none.
        account.Spend(Currency.Gems, 30);
        LogIn();
        string error = null;
        Action<string> failed = e => error = e;
        ServerRequestQueue.ServerErrorEvent += failed;
        try
        {
            Upgrades.Instance.BuyUpgrade(Upgrade(UpgradeId.GoldMine1));
            Assert.True(Until(() => error != null));
            // Two more frames let any late change show before the checks that nothing changed.
            EngineLoop.Run(2);
        }
        finally
        {
            ServerRequestQueue.ServerErrorEvent -= failed;
        }
        Assert.Contains("Not enough Gems", error);
        Assert.Equal(1, Upgrade(UpgradeId.GoldMine1).Level);
        Assert.Equal(new[] { 50, 0 }, new[] { Currencies.Get(Currency.Gold), Currencies.Get(Currency.Gems) });
        // The server's own account still holds the 50 gold as well.
        Assert.Equal(50, account.Amount(Currency.Gold));
    }

    /// <summary>
    /// The missing-gold dialog only checks the gems and lets the purchase go on: the server takes
    /// the gold there is and gems for the rest, and a collect so paid is hurried.
    /// </summary>
    [Fact]
    public void GoldTooLittleToBuyOrCollectIsMadeUpWithGems()
    {
        // With 50 gold left, the 100-gold level takes all 50 gold and GoldToGems(50) gems for the
        // rest.
        Account().Spend(Currency.Gold, 450);
        LogIn();
        Replied(() => Upgrades.Instance.BuyUpgrade(Upgrade(UpgradeId.GoldMine1)), () => Upgrade(UpgradeId.GoldMine1).Level == 2);
        Assert.Equal(new[] { 0, 30 - GemCost.GoldToGems(50) }, new[] { Currencies.Get(Currency.Gold), Currencies.Get(Currency.Gems) });

        var logged = UnityEngine.Analytics.Analytics.Recorded.Count;
        // At 0 gold, the spell's 150-gold level is paid wholly in gems.
        Replied(() => Upgrades.Instance.CollectUpgrade(Upgrade(UpgradeId.SpellFreeze)), () => Upgrade(UpgradeId.SpellFreeze).Level == 2);
        Assert.Equal(30 - GemCost.GoldToGems(50) - GemCost.GoldToGems(150), Currencies.Get(Currency.Gems));
        // Only events recorded after this collect are searched, and one of them must show the
        // collect as hurried.
        Assert.Contains(UnityEngine.Analytics.Analytics.Recorded.Skip(logged), e => e.Contains("CollectUpgrade") && e.Contains("Speedup=True"));
    }

    [Fact]
    public void HarvestTakesWhatTheStorageHolds()
    {
        var account = Account();
        // The wallet goes to 900 gold.
        account.Gather(Currency.Gold, 400);
        // An hour at 1 gold a second is 3600, capped by the mine at 300.
        account.Upgrade(UpgradeId.GoldMine1).HarvestedAt = server.Now().AddHours(-1);
        LogIn();
        var mine = Upgrade(UpgradeId.GoldMine1);
        Assert.Equal(300, mine.HarvestAmount.Value);

        // The request itself reports 300, though only part of it fits.
        Replied(() => Assert.Equal(300, Harvest.Instance.HarvestUpgrade(mine).Value), () => Currencies.Get(Currency.Gold) > 900);

        // The storage holds 1000: 100 of the 300 fit, the rest stays in the mine.
        Assert.Equal(1000, Currencies.Get(Currency.Gold));
        Assert.Equal(1000, Currencies.Max(Currency.Gold));
        // About 200 stay in the mine. The range allows 199.
        Assert.InRange(Upgrade(UpgradeId.GoldMine1).HarvestAmount.Value, 199, 200);
    }

    [Fact]
    public void PotionsGiveATrollExperienceAndItsLevel()
    {
        // The account starts with three potions.
        Account().Item(EconomyWorld.PotionId).Gathered = 3;
        LogIn();
        var potion = ConsumableItems.Get(EconomyWorld.PotionId);
        Assert.Equal(3, potion.Amount);
        var consumed = false;
        Action seen = () => consumed = true;
        LoginServer.PotionSuccessfullyConsumed += seen;
        try
        {
            Replied(() =>
            {
                ConsumableItems.Spend(potion, 1, UpgradeId.TrollSlingshotFrost);
                // Two potions of 50 make 100 experience, exactly the slinger's level-2 threshold.
                ConsumableItems.Spend(potion, 1, UpgradeId.TrollSlingshotFrost);
            }, () => consumed);
        }
        finally
        {
            LoginServer.PotionSuccessfullyConsumed -= seen;
        }

        // One potion of the three is left.
        Assert.Equal(1, potion.Amount);
        var slinger = Upgrade(UpgradeId.TrollSlingshotFrost);
        Assert.Equal(new[] { 2, 100 }, new[] { slinger.Level, slinger.Experience });
    }

    [Fact]
    public void ATrollWhoseExperienceReachesItsLastLevelIsOfferedNoPotion()
    {
        var slinger = Account().Upgrade(UpgradeId.TrollSlingshotFrost);
        // This is the last level's threshold, 300 experience, so no further level exists.
        slinger.Experience = server.Rules.Upgrade(UpgradeId.TrollSlingshotFrost).Levels.Last().RequiresXP;
        LogIn();

        Assert.False(UnitService.CanLevelUpWithXpPotions(Upgrade(UpgradeId.TrollSlingshotFrost)));
    }

    [Fact]
    public void WizardTowerRaisesSpellsForGoldAndUltimatesForGems()
    {
        LogIn();
        var spell = Upgrade(UpgradeId.SpellFreeze);
        // Single asserts exactly one ultimate can be raised here, namely Ragnarok.
        var ultimate = Singleton<UltimateService>.Instance.UpgradeableUpgrades.Single();
        // The tower offers the spell's last level, and nothing past it.
        Assert.True(SpellService.CanUnclockOrUpgradeSpell(spell));
        // The spell's second level costs 150 gold.
        Replied(() => Upgrades.Instance.CollectUpgrade(spell), () => Upgrade(UpgradeId.SpellFreeze).Level == 2);
        // Level 2 is the spell's last, so the tower offers nothing more.
        Assert.False(SpellService.CanUnclockOrUpgradeSpell(Upgrade(UpgradeId.SpellFreeze)));
        // Ragnarok's second level costs 20 gems.
        Replied(() => Upgrades.Instance.BuyUpgrade(ultimate), () => Upgrade(UpgradeId.UltimateRagnarok).Level == 2);

        // 500 − 150 = 350 gold, and 30 − 20 = 10 gems.
        Assert.Equal(350, Currencies.Get(Currency.Gold));
        Assert.Equal(10, Currencies.Get(Currency.Gems));
    }

    /// <summary>
    /// Chests waiting in the game started as the example starts it: their screen shows on entry,
    /// and a league stage selected later still reaches the army screen.
    /// </summary>
    [Fact]
    public void WithChestsWaitingALeagueStageReachesTheArmyScreen()
    {
        // The league opens on LeagueTests.Wednesday, so the server clock is fixed to it.
        server.Now = () => LeagueTests.Wednesday;
        try
        {
            StartTests.StartGame();
            // The loot is queued between two starts, so the second start finds a chest waiting and
            // shows ChestSelect.
            server.QueueLoot(LootSourceType.Campaign, EconomyWorld.Loot, null, 1);
            StartTests.StartGame();
            Assert.True(Until(() => ScreenTests.IsCurrent("ChestSelect")));
            var league = Singleton<League>.Instance;
            Assert.True(Until(() => league.LeagueIsOpen));
            league.Join();
            Assert.True(Until(() => League.InLeague));

            SceneService.LoadLeagueSelection(null);
            Assert.True(Until(() => ScreenTests.IsCurrent("LeagueSelection")));
            Brimedor.Leagues.LeagueSelectionPanel.Instance.EasyLevelButton.OnClick();
            Assert.True(Until(() => ScreenTests.IsCurrent("ArmySelection")));
        }
        finally
        {
            // The scenes loaded by the starts are dropped even if an assert fails.
            StartTests.ForgetScenes();
        }
    }

    [Fact]
    public void ChestsAreOpenedWithOneExtraOpenBoughtOrHadForAnAdThenClosed()
    {
        Account();
        server.QueueLoot(LootSourceType.Campaign, EconomyWorld.Loot, null, 1);
        server.QueueLoot(LootSourceType.Campaign, EconomyWorld.Loot, null, 1);
        LogIn();
        // Two queued loots, three chests shown and one open allowed.
        Assert.Equal(new[] { 2, 3, 1 }, new[] { Chests.LootQueueCount, Chests.ChestCount, Chests.ChestsRemaining });

        var changes = 0;
        Action changed = () => changes++;
        Chests.ChestsChanged += changed;
        try
        {
            // Each round opens two chests, one with the open left and one with the extra open. It
            // then closes with chest 1 unopened. The bought open costs gems; the ad open costs
            // none.
            foreach (var extraOpen in new Action[] { Chests.PurchaseOpens, Chests.WatchAdForOpens })
            {
                Replied(() => Chests.Open(0), () => Chests.Get(0).Opened);
                Assert.Equal(0, Chests.ChestsRemaining);
                Replied(extraOpen, () => Chests.ChestsRemaining == 1);
                Replied(() => Chests.Open(2), () => Chests.Get(2).Opened);
                Assert.False(Chests.Get(1).Opened);
                var before = changes;
                // The wait ends on the next ChestsChanged event after the close.
                Replied(Chests.CloseCurrent, () => changes > before);
            }
        }
        finally
        {
            Chests.ChestsChanged -= changed;
        }

        // Two rounds use up both queued loots.
        Assert.True(Chests.Empty);
        Assert.Empty(server.Account.Player.LootQueue);
        // Four opened chests of 40 gold each are added to the 500.
        Assert.Equal(500 + 4 * 40, Currencies.Get(Currency.Gold));
        // Only the bought open costs gems, 10 of them.
        Assert.Equal(30 - 10, Currencies.Get(Currency.Gems));
    }

    [Fact]
    public void OffersAreFoundAndBoughtButTheStoreTakesNoUnverifiedReceipt()
    {
        // GoldPack costs 5 gems for 100 gold.
        server.Offers.Add(new DbOffer { _id = "gold", Name = "GoldPack", Location = "GoldShop", Currency = Currency.Gems, Amount = 5, Content = new DbOfferContent { Currency = Currency.Gold, Amount = 100 } });
        // GemPack carries a store product id instead of a currency price.
        server.Offers.Add(new DbOffer { _id = "gems", Name = "GemPack", Location = "GemShop", ProductId = EconomyWorld.GemProduct, Content = new DbOfferContent { Currency = Currency.Gems, Amount = 100 } });
        // The service is made before the login, as the start makes it.
        _ = RealMoneyStore.Instance;
        LogIn();
        List<Offer> found = null;
        Offers.Instance.Find(LocationType.GoldShop, list => found = list);
        Assert.True(Until(() => found != null));
        var offer = Assert.Single(found);
        Assert.Equal("GoldPack", offer.Rule.Name);

        var bought = false;
        Replied(() => Offers.Purchase(offer, () => bought = true), () => bought);
        // 500 + 100 = 600 gold.
        Assert.Equal(600, Currencies.Get(Currency.Gold));
        // 30 − 5 = 25 gems.
        Assert.Equal(25, Currencies.Get(Currency.Gems));

        // The store is paid for gems; the server can't verify the receipt, so none come.
        Offers.Instance.Find(LocationType.GemShop, list => found = list);
        Assert.True(Until(() => found[0].Premium));
        var completed = false;
        Action complete = () => completed = true;
        RealMoneyStore.PurchaseComplete += complete;
        string error = null;
        Action<string> failed = e => error = e;
        ServerRequestQueue.ServerErrorEvent += failed;
        try
        {
            Offers.Purchase(found[0]);
            // The receipt's signature is the text "unsigned".
            var receipt = RestTools.ToJson(new UnityReceipt { Payload = RestTools.ToJson(new GoogleReceiptPayload { json = "{}", signature = "unsigned" }) });
            // Pending means the store keeps the purchase open until the server answers.
            Assert.Equal(PurchaseProcessingResult.Pending, UnityPurchasing.CompletePurchase(EconomyWorld.GemProduct, receipt));
            Assert.True(Until(() => error != null));
            EngineLoop.Run(2);
        }
        finally
        {
            RealMoneyStore.PurchaseComplete -= complete;
            ServerRequestQueue.ServerErrorEvent -= failed;
        }
        // The server's error means the completion event never fires and no gems are added.
        Assert.False(completed);
        Assert.Equal(25, Currencies.Get(Currency.Gems));
    }

    [Fact]
    public void DailyGemsAreCollectedOnce()
    {
        var account = Account();
        // Two days of daily gems remain, 10 gems each.
        account.DailyGemsDaysLeft = 2;
        account.Player.DailyGems.Amount = 10;
        LogIn();
        Assert.True(DailyGems.Collectable);
        var collected = false;
        Action seen = () => collected = true;
        DailyGems.DailyGemsCollected += seen;
        try
        {
            Replied(DailyGems.Collect, () => collected);
        }
        finally
        {
            DailyGems.DailyGemsCollected -= seen;
        }
        Assert.False(DailyGems.Collectable);
        // One day's 10 gems are added to the 30.
        Assert.Equal(40, Currencies.Get(Currency.Gems));
    }

    [Fact]
    public void PromoCodeIsClaimedOnce()
    {
        // The code is worth 100 gold.
        server.PromoCodes["TROLLS"] = new PromoCodeResponse { Gold = 100 };
        LogIn();
        var service = PromoCodeService.Instance;
        var gold = GameProgress.Instance.Gold.Value;
        PromoCodeResponse claimed = null;
        string error = null;
        Action<PromoCodeResponse> success = r => claimed = r;
        Action<string> failed = e => error = e;
        service.Success += success;
        service.Error += failed;
        service.UnlockPromoCode("TROLLS");
        // The first claim must finish before the second is sent.
        Assert.True(Until(() => !service.IsBusy));
        service.UnlockPromoCode("TROLLS");
        Assert.True(Until(() => !service.IsBusy));

        Assert.Equal(100, claimed.Gold);
        // The gold rose by 100 only once, and the second claim got an error.
        Assert.Equal(gold + 100, GameProgress.Instance.Gold.Value);
        Assert.Contains("Unknown promo code", error);
    }
}
