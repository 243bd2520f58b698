using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TrollsModel.Rules;
using UnityEngine;
using Xunit;

/// <summary>
/// The league, server timers (tickets and handouts) and achievements against the game-server
/// stand-in.
/// </summary>
[Collection("Engine")]
public class LeagueTests : ServerSession
{
    internal static readonly DateTime Wednesday = new DateTime(2024, 5, 8, 12, 0, 0, DateTimeKind.Utc);
    const string FreeChest = "FreeWoodenChest";
    const string Chest = "WoodenChest";
    const string Achievement = "Warlord";
    const string Festival = "Festival";
    const string Attempts = "DailyTimedContent";
    static string resources;

    public LeagueTests() : base(Resources())
    {
    }

    /// <summary>
    /// The shipped Resources and rules, with a free chest of the chest shop (a timer that hands out
    /// a loot of gold once every four hours, and one more for gems), an achievement of the
    /// warchief's level, whose first level gives that loot, and a daily event all year, a campaign
    /// of one level played for the three attempts of its day.
    /// </summary>
    internal static string Resources()
    {
        if (resources == null)
        {
            var folder = Path.Combine(Path.GetTempPath(), "BrimedorEvents" + Guid.NewGuid().ToString("N"));
            BattleWorld.Copy(EngineLoop.ResourcesPath, folder);
            var rules = Path.Combine(folder, "Rules");
            var timers = new GameServer.RuleFiles(rules).ServerTimers;
            timers[FreeChest] = new ServerTimerRule
            {
                Type = ServerTimerType.Cooldown,
                Tickets = 1,
                Cooldown = 4 * 3600,
                ResourceType = Chest,
                TicketCosts = new CurrencyAmounts { Currency = Currency.Gems, Amounts = new List<int> { 10 } },
            };
            timers[Attempts] = new ServerTimerRule { Type = ServerTimerType.Daily, Tickets = 3 };
            BattleWorld.Write(rules, "ServerTimerRules", timers);
            BattleWorld.Write(rules, "TimedContentRules", new RuleDictionary<TimedContentRule>
            {
                { Festival, new TimedContentRule { Category = TimedContentCategory.Daily, Yearly = new YearlyTimedContentRule { FromMonth = 1, FromDay = 1, ToMonth = 12, ToDay = 31 }, Campaign = Festival } },
            });
            var campaigns = Read<RuleDictionary<CampaignRule>>(rules, "CampaignRules");
            var stages = new List<string> { Festival + "1" };
            campaigns[Festival] = new CampaignRule { LevelNames = stages, Chapters = new List<CampaignChapterRule> { new CampaignChapterRule { Name = Festival, CampaignName = Festival, LevelNames = stages } } };
            BattleWorld.Write(rules, "CampaignRules", campaigns);
            var levels = Read<LevelRuleDictionary>(rules, "LevelRules");
            levels[stages[0]] = new LevelRule { Type = LevelType.TimedContent, Difficulty = 1, EnemyLevel = 1, Templates = new List<string> { "Forest" }, GroupName = Festival, SubGroupName = Festival };
            BattleWorld.Write(rules, "LevelRules", levels);
            var gold = new LootContentRule { Type = LootContentType.Gold, MinAmount = 50, MaxAmount = 50 };
            var level = new WeightedLootLevelRule { Level = 1, Weights = new List<LootWeightRule> { new LootWeightRule { Weight = 1, Content = gold } } };
            BattleWorld.Write(rules, "LootRules", new RuleDictionary<LootRule>
            {
                { Chest, new LootRule { Tables = new List<LootRarityTableRule> { new LootRarityTableRule { Weight = 1, Levels = new List<WeightedLootLevelRule> { level } } } } },
            });
            BattleWorld.Write(rules, "AchievementRules", new RuleDictionary<AchievementRule>
            {
                {
                    Achievement, new AchievementRule
                    {
                        Type = AchievementType.WarchiefLevel,
                        Levels = new List<AchievementLevelRule>
                        {
                            new AchievementLevelRule { Count = 1, Loot = Chest, LootLevel = 1 },
                            new AchievementLevelRule { Count = 2, Loot = Chest, LootLevel = 1 },
                        },
                    }
                },
            });
            resources = folder;
        }
        return resources;
    }

    [Fact]
    public void LeagueIsJoinedPlayedAndItsRewardCollected()
    {
        server.Now = () => Wednesday;
        LogIn();
        // The login's league request tells the day.
        var league = Singleton<League>.Instance;
        Assert.True(Until(() => league.LeagueIsOpen));
        Assert.Equal(2, League.CurrentLeagueDay);

        // The entrance panel's join.
        var joined = false;
        Action join = () => joined = true;
        League.LeagueJoined += join;
        league.Join();
        Assert.True(Until(() => joined));
        League.LeagueJoined -= join;
        Assert.True(League.InLeague);
        Assert.Equal(GameServer.Server.LeaguePlayers, League.Players.Count);
        Assert.Equal(0, League.MyLeaguePoints);

        var seeds = League.Stages.Select(stage => stage.Seed).ToList();
        league.RerollStages();
        Assert.True(Until(() => !League.Stages.Select(stage => stage.Seed).SequenceEqual(seeds)));

        // The hardest stage, from the league's level button (the army selection it opens next has
        // no scene here), won; the other players score more.
        var played = League.Stages[2];
        var rule = new LevelRule { Name = "LeagueStage", Type = LevelType.League, EnemyLevel = played.VikingLevel, Difficulty = played.Difficulty, Templates = new List<string> { "Forest" } };
        var stageId = LoginServer.CurrentStage._id;
        league.Play(Singleton<Templates>.Instance.GenerateLevel(rule, played.Seed), 2);
        Assert.True(Until(() => LoginServer.CurrentStage._id != stageId));
        Assert.Equal(1, LoginServer.CurrentStage.TicketCost);
        AccountTests.EndStage(3);
        Assert.Equal(played.Difficulty, League.MyLeaguePoints);
        Assert.Equal(Rules.ServerTimers["LeagueTicket"].Tickets - 1, League.CurrentFreeTickets);
        foreach (var rival in server.Account.LeagueGroup.Players.Skip(1))
        {
            rival.Difficulty = played.Difficulty + 1;
        }

        // On Sunday the league has finished: the last place's reward.
        server.Now = () => Wednesday.AddDays(4);
        league.Refresh();
        Assert.True(Until(() => League.Finished));
        Assert.Equal(GameServer.Server.LeaguePlayers - 1, League.Me.Placement);
        var gems = Currencies.Get(Currency.Gems);
        PlayerResponse collected = null;
        league.CollectLeagueRewards(response => collected = response);
        Assert.True(Until(() => collected != null));
        Assert.Equal(gems + Rules.Settings.League.Tiers[0].GemRewards.Last(), Currencies.Get(Currency.Gems));
        Assert.True(string.IsNullOrEmpty(LoginServer.Instance.Account.LeagueGroup.Id));
    }

    [Fact]
    public void FreeChestIsHandedOutAndAnotherBoughtWithGems()
    {
        LogIn();
        UpdateCalendar();
        var timer = ServerTimers.Get(FreeChest);
        Assert.Equal(1, timer.Tickets);
        Assert.Equal(Rules.ServerTimers["LeagueTicket"].Tickets, League.CurrentFreeTickets);

        // The chest shop's free chest.
        ServerTimers.Instance.Collect(FreeChest);
        Assert.True(Until(() => ServerTimers.Get(FreeChest).Tickets == 0));
        Assert.Equal(1, Chests.LootQueueCount);
        Assert.Equal(LootSourceType.ChestShop, Chests.CurrentSource);
        Assert.Equal(Chest, Chests.LootRuleName);
        Assert.InRange(ServerTimers.SecondsUntilCollectable(FreeChest), 3 * 3600, 4 * 3600);

        // Another for gems, as the card's buy button does: a ticket bought, then handed out.
        timer = ServerTimers.Get(FreeChest);
        Assert.True(timer.PurchaseableForCurrency);
        var gems = Currencies.Get(Currency.Gems);
        timer.Purchase();
        ServerTimers.Instance.Collect(FreeChest);
        Assert.True(Until(() => Chests.LootQueueCount == 2));
        Assert.Equal(gems - 10, Currencies.Get(Currency.Gems));
        Assert.Equal(0, ServerTimers.Get(FreeChest).Tickets);
        Assert.False(ServerTimers.Get(FreeChest).PurchaseableForCurrency);
    }

    /// <summary>
    /// What the server timers ask for once logged in, and again when one is due.
    /// </summary>
    internal static void UpdateCalendar()
    {
        var updated = false;
        Action update = () => updated = true;
        ServerTimers.Updated += update;
        LoginServer.Instance.UpdateEventCalendar();
        Assert.True(Until(() => updated));
        ServerTimers.Updated -= update;
    }

    static T Read<T>(string rules, string name) where T : new()
    {
        using (var file = File.OpenRead(Path.Combine(rules, name + ".bytes")))
        {
            return (T)Protobufs.Serializer.Deserialize(file, new T(), typeof(T));
        }
    }

    /// <summary>
    /// Logs in with the achievements of these rules only (the list outlives a test), their service
    /// made first as the start makes it, and the sound an achievement collected plays.
    /// </summary>
    void LogInWithAchievements()
    {
        Achievements.CurrentAchievements.Clear();
        _ = Singleton<Achievements>.Instance;
        BattleWorld.Place(typeof(Brimedor.Sound));
        LogIn();
    }

    [Fact]
    public void TimedEventStageTakesAnAttempt()
    {
        // The service is made before the login, as the start makes it.
        _ = Singleton<TimedEvents>.Instance;
        LogIn();
        UpdateCalendar();
        Assert.True(Until(() => Singleton<TimedEvents>.Instance.IsAvailableNow(Festival)));
        Assert.Equal(3, ServerTimers.Tickets(Attempts));

        // The event panel's play, then the fight button's.
        var level = Levels.GetRule(Festival + "1");
        Execute("Stage/Select", new SelectStageRequest { Name = level.Name, Reward = "Default", PowerLevel = level.EnemyLevel });
        Assert.Equal(1, LoginServer.CurrentStage.TicketCost);
        Execute("Stage/Start", ServerRequest.Default);
        Assert.Equal(2, ServerTimers.Tickets(Attempts));
        Assert.Equal(Rules.ServerTimers["LeagueTicket"].Tickets, League.CurrentFreeTickets);
    }

    [Fact]
    public void AchievementReachedIsCollectedForItsLoot()
    {
        LogInWithAchievements();
        var collectable = new GameProgressConditionRule { Type = GameProgressConditionType.AchievementCollectable, Achievement = Achievement, AchievementLevel = 1 };
        var collected = new GameProgressConditionRule { Type = GameProgressConditionType.AchievementCollected, Achievement = Achievement, AchievementLevel = 1 };

        // The village works the progress out: the warchief's level 1 reaches the first level.
        Achievements.UpdateProgress();
        var achievement = Achievements.Get(Achievement);
        Assert.Equal(1, achievement.CurrentLevel);
        Assert.True(GameProgressConditions.Check(collectable));
        Assert.False(GameProgressConditions.Check(collected));

        var experience = Warchief.WarchiefExperience;
        var done = false;
        Singleton<Achievements>.Instance.Collect(achievement, () => done = true);
        Assert.True(Until(() => done));
        Assert.Equal(1, achievement.CollectedLevel);
        Assert.False(achievement.Collectable);
        Assert.True(GameProgressConditions.Check(collected));
        Assert.False(GameProgressConditions.Check(new GameProgressConditionRule { Type = GameProgressConditionType.AnyAchievementCollectable }));
        Assert.Equal(LootSourceType.Achievement, Chests.CurrentSource);
        Assert.Equal(experience + server.Rules.Experience(ExperienceEventType.AchievementCollected), Warchief.WarchiefExperience);
    }

    [Fact]
    public void LoginBringsCollectedAchievementsInWithoutCollectingThemAgain()
    {
        LogInWithAchievements();
        server.Account.Player.Achievements.Add(new DbAchievement { _id = Achievement, Level = 1 });
        var collections = 0;
        Action<AchievementLevelRule> collected = level => collections++;
        Achievements.Collected += collected;
        LogIn();
        Achievements.Collected -= collected;

        Assert.Equal(0, collections);
        Assert.Equal(1, Achievements.Get(Achievement).CollectedLevel);
        Assert.Equal(1, Achievements.Get(Achievement).CurrentLevel);
    }
}
