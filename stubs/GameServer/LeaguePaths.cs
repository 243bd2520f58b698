// Stand-in for the game server's league and event calendar paths: a weekly league group of the
// player and drawn rivals at the player's tier, and the ticket and handout timers of the rules.
using System;
using System.Collections.Generic;
using System.Linq;
using Brimedor.Db;
using Newtonsoft.Json.Linq;
using TrollsModel.Rules;

namespace GameServer
{
    public partial class Server
    {
        /// <summary>
        /// Players of a league group, the player among them; stages offered at a time.
        /// </summary>
        public const int LeaguePlayers = 10;
        public const int LeagueStages = 3;

        /// <summary>
        /// Days a league is open from the start of its week (the game's days 0 to 5); it has
        /// finished on the seventh, when its rewards are collected.
        /// </summary>
        public const int LeagueDays = 6;

        private void AddLeaguePaths()
        {
            posts["LeagueGroup/Get"] = request => LeagueReply(State());
            posts["LeagueGroup/Join"] = request =>
            {
                if (Account.LeagueGroup != null)
                {
                    throw new RequestError("Already in a league group.");
                }
                var week = WeekStart();
                if (Now() >= week.AddDays(LeagueDays))
                {
                    throw new RequestError("The league is closed until the next week.");
                }
                var tier = Tier();
                Account.LeagueGroup = new DbLeagueGroup
                {
                    _id = Guid.NewGuid().ToString("N"),
                    FinishAt = week.AddDays(LeagueDays),
                    Players = Enumerable.Range(0, LeaguePlayers).Select(i => new DbLeaguePlayer
                    {
                        PlayerName = i == 0 ? Account.Player.PlayerName : "Rival " + i,
                        Difficulty = i == 0 ? 0 : Account.Random.Next(tier.Difficulty * LeagueStages + 1),
                    }).ToArray(),
                };
                Account.Player.LeagueGroup = new DbPlayerLeagueGroup { Id = Account.LeagueGroup._id, Tier = Account.LeagueTier, Index = 0 };
                Account.Player.LeagueGroup.Stages = Enumerable.Range(0, LeagueStages).Select(LeagueStage).ToArray();
                return LeagueReply(State());
            };
            posts["LeagueGroup/Reroll"] = request =>
            {
                var group = PlayerGroup();
                group.Stages = Enumerable.Range(0, LeagueStages).Select(LeagueStage).ToArray();
                return LeagueReply(State());
            };
            posts["LeagueGroup/Select"] = request =>
            {
                var group = PlayerGroup();
                var index = (int?)request["StageIndex"] ?? 0;
                if (Now() >= Account.LeagueGroup.FinishAt || index < 0 || index >= group.Stages.Length)
                {
                    throw new RequestError("No league stage " + index + ".");
                }
                var stage = group.Stages[index];
                SelectStage((string)request["Name"], 0, "LeagueTicket", stage.PowerLevel);
                Account.CurrentLeagueStage = stage;
                var reply = State();
                reply.CurrentStage = Account.CurrentStage;
                return reply;
            };
            posts["LeagueGroup/Collect"] = request =>
            {
                PlayerGroup();
                var group = Account.LeagueGroup;
                if (Now() < group.FinishAt)
                {
                    throw new RequestError("The league is not finished.");
                }
                var me = group.Players[Account.Player.LeagueGroup.Index];
                var placement = group.Players.OrderByDescending(p => p.Difficulty).ToList().IndexOf(me);
                var tier = Tier();
                if (tier.GemRewards != null && tier.GemRewards.Count > 0)
                {
                    Account.Gather(Currency.Gems, tier.GemRewards[Math.Min(placement, tier.GemRewards.Count - 1)]);
                }
                if (placement < tier.PromoteCount)
                {
                    Account.LeagueTier = Math.Min(Account.LeagueTier + 1, Rules.Tiers.Count - 1);
                }
                else if (placement >= group.Players.Length - tier.DemoteCount)
                {
                    Account.LeagueTier = Math.Max(Account.LeagueTier - 1, 0);
                }
                Account.LeagueGroup = null;
                Account.Player.LeagueGroup = new DbPlayerLeagueGroup { Tier = Account.LeagueTier };
                return LeagueReply(State());
            };

            posts["EventCalendar/GetUpdate"] = request =>
            {
                RefreshTimers();
                return new PlayerResponse { ServerTimers = Account.Timers };
            };
            posts["EventCalendar/PurchaseTicket"] = request =>
            {
                var timer = Timer((string)request["TimerId"]);
                var rule = Rules.ServerTimers[timer._id];
                if (timer.Tickets >= rule.Tickets)
                {
                    throw new RequestError("Tickets of " + timer._id + " are full.");
                }
                if ((bool?)request["WatchAdForTicket"] ?? false)
                {
                    if (timer.AdsWatched >= rule.MaxAds)
                    {
                        throw new RequestError("No more tickets for ads today.");
                    }
                    timer.AdsWatched++;
                }
                else
                {
                    var costs = rule.TicketCosts != null ? rule.TicketCosts.Amounts : null;
                    if (costs == null || timer.TicketsPurchased >= costs.Count)
                    {
                        throw new RequestError("No more tickets for sale.");
                    }
                    Account.Spend(rule.TicketCosts.Currency, costs[timer.TicketsPurchased]);
                    timer.TicketsPurchased++;
                }
                timer.Tickets++;
                var reply = State();
                reply.ServerTimers = Account.Timers;
                return reply;
            };
            // A ticket handed out gives the loot the timer names (a free chest of the chest shop); the
            // timer refills from the first ticket taken.
            posts["EventCalendar/Handout"] = request =>
            {
                var timer = Timer((string)request["TimerId"]);
                var rule = Rules.ServerTimers[timer._id];
                if (timer.Tickets <= 0)
                {
                    throw new RequestError("No ticket of " + timer._id + " to hand out.");
                }
                if (timer.Tickets >= rule.Tickets)
                {
                    timer.UpdateAt = NextUpdate(rule);
                }
                timer.Tickets--;
                QueueLoot(LootSourceType.ChestShop, rule.ResourceType, null, Account.Player.Warchief.Level);
                var reply = State();
                reply.ServerTimers = Account.Timers;
                return reply;
            };
        }

        private PlayerResponse LeagueReply(PlayerResponse reply)
        {
            reply.GlobalLeagueState = new DbGlobalLeagueState { CurrentLeagueDay = (Now() - WeekStart()).Days };
            reply.PlayerLeagueGroup = Account.Player.LeagueGroup;
            if (Account.LeagueGroup != null)
            {
                Account.LeagueGroup.Finished = Now() >= Account.LeagueGroup.FinishAt;
                reply.LeagueGroup = Account.LeagueGroup;
            }
            return reply;
        }

        private DateTime WeekStart()
        {
            var today = Now().Date;
            return today.AddDays(-(((int)today.DayOfWeek + 6) % 7));
        }

        private LeagueTierRule Tier()
        {
            if (Account.LeagueTier >= Rules.Tiers.Count)
            {
                throw new RequestError("No league tiers in the rules.");
            }
            return Rules.Tiers[Account.LeagueTier];
        }

        private DbPlayerLeagueGroup PlayerGroup()
        {
            if (Account.LeagueGroup == null)
            {
                throw new RequestError("Not in a league group.");
            }
            return Account.Player.LeagueGroup;
        }

        private DbLeagueStage LeagueStage(int index)
        {
            var tier = Tier();
            var increases = tier.DifficultyIncreases ?? new List<int>();
            return new DbLeagueStage
            {
                Difficulty = tier.Difficulty + (index < increases.Count ? increases[index] : 0),
                Seed = Account.Random.Next(),
                VikingLevel = tier.VikingLevel,
                VikingStars = tier.VikingStars,
                PowerLevel = tier.VikingLevel,
            };
        }

        private void WinLeagueStage(DbLeagueStage stage)
        {
            var group = Account.Player.LeagueGroup;
            Account.LeagueGroup.Players[group.Index].Difficulty += stage.Difficulty;
            var index = Array.IndexOf(group.Stages, stage);
            if (index >= 0)
            {
                var stages = group.Stages.ToArray();
                stages[index] = LeagueStage(index);
                group.Stages = stages;
            }
        }

        /// <summary>
        /// Timers refill their tickets when due.
        /// </summary>
        private void RefreshTimers()
        {
            foreach (var rule in Rules.ServerTimers.Values)
            {
                var timer = Account.Timers.FirstOrDefault(t => t._id == rule.Name);
                if (timer == null)
                {
                    Account.Timers.Add(new DbTimer { _id = rule.Name, Tickets = rule.Tickets, UpdateAt = rule.Tickets > 0 ? NextUpdate(rule) : Now() });
                }
                else if (rule.Tickets > 0 && timer.UpdateAt <= Now())
                {
                    timer.Tickets = Math.Max(timer.Tickets, rule.Tickets);
                    timer.TicketsPurchased = 0;
                    timer.AdsWatched = 0;
                    timer.UpdateAt = NextUpdate(rule);
                }
            }
        }

        private DateTime NextUpdate(ServerTimerRule rule)
        {
            return rule.Type == ServerTimerType.Daily ? Now().Date.AddDays(1) : Now().AddSeconds(rule.Cooldown);
        }

        private DbTimer Timer(string name)
        {
            RefreshTimers();
            var timer = Account.Timers.FirstOrDefault(t => t._id == name);
            if (timer == null)
            {
                throw new RequestError("Unknown timer " + name + ".");
            }
            return timer;
        }
    }
}
