// Stand-in for the game server's loot, achievement and stage paths: chests drawn from the loot
// rules, achievement rewards, stage costs and stage rewards.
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
        /// Chests offered by one loot, of which ChestsAvailable may be opened.
        /// </summary>
        public const int ChestsOffered = 3;

        private string currentLevel;
        private bool stageStarted;
        // A tutorial's stage is played without a start.
        private bool tutorialStage;
        private string ticketTimer;

        private void AddLootPaths()
        {
            posts["Loot/OpenChests"] = request =>
            {
                var loot = FirstLoot();
                var indexes = ((JArray)request["ChestIndexes"] ?? new JArray()).Select(i => (int)i).Distinct().ToList();
                if (indexes.Any(i => i < 0 || i >= loot.Chests.Count || loot.Chests[i].Opened) || loot.ChestsOpened + indexes.Count > loot.ChestsAvailable)
                {
                    throw new RequestError("Those chests can't be opened.");
                }
                foreach (var index in indexes)
                {
                    Account.Give(loot.Chests[index]);
                    loot.Chests[index].Opened = true;
                    loot.ChestsOpened++;
                }
                return State();
            };
            posts["Loot/CloseChest"] = request =>
            {
                Account.Player.LootQueue.Remove(FirstLoot());
                return State();
            };
            posts["Loot/PurchaseOpens"] = request =>
            {
                var loot = ExtraOpensLoot();
                Account.Spend(Currency.Gems, Rules.Settings != null ? Rules.Settings.ExtraChestOpensGemCost : 0);
                loot.ExtraOpensPurchased = true;
                loot.ChestsAvailable++;
                return State();
            };
            posts["Loot/WatchAdForOpens"] = request =>
            {
                var loot = ExtraOpensLoot();
                loot.ExtraOpensAdWatched = true;
                loot.ChestsAvailable++;
                return State();
            };

            posts["Achievements/Collect"] = request =>
            {
                var id = (string)request["AchievementId"];
                AchievementRule rule;
                if (id == null || !Rules.Achievements.TryGetValue(id, out rule) || rule.Levels == null)
                {
                    throw new RequestError("Unknown achievement " + id + ".");
                }
                var achievement = Account.Player.Achievements.FirstOrDefault(a => a._id == id);
                var collected = achievement != null ? achievement.Level : 0;
                if (((int?)request["CollectedLevel"] ?? 0) != collected || collected >= rule.Levels.Count)
                {
                    throw new RequestError("Achievement " + id + " level " + collected + " can't be collected.");
                }
                if (achievement == null)
                {
                    achievement = new DbAchievement { _id = id };
                    Account.Player.Achievements.Add(achievement);
                }
                var level = rule.Levels[collected];
                achievement.Level++;
                Account.AddWarchiefExperience(Rules.Experience(ExperienceEventType.AchievementCollected));
                QueueLoot(LootSourceType.Achievement, level.Loot, level.ShardLoot, level.LootLevel);
                return State();
            };

            posts["Stage/Select"] = request =>
            {
                var name = (string)request["Name"];
                LevelRule level;
                if (name == null || !Rules.Levels.TryGetValue(name, out level))
                {
                    throw new RequestError("Unknown stage " + name + ".");
                }
                var supplyCost = 0;
                LevelCostRule costs;
                if (Rules.LevelCosts.TryGetValue(level.Type.ToString(), out costs) || Rules.LevelCosts.TryGetValue("Default", out costs))
                {
                    if (costs.Entries != null && costs.Entries.Count > 0)
                    {
                        supplyCost = costs.Entries[Math.Min(level.CostLevel, costs.Entries.Count - 1)].SupplyCost;
                    }
                }
                if (Account.Amount(Currency.Supply) < supplyCost)
                {
                    throw new RequestError("Not enough supply for " + name + ".");
                }
                // A timed event's stage takes an attempt, a ticket of its category's timer.
                var timedContent = level.Type == LevelType.TimedContent ? Rules.TimedContent.Values.FirstOrDefault(t => t.Campaign == level.GroupName) : null;
                SelectStage(name, supplyCost, timedContent != null ? timedContent.Category + "TimedContent" : null, (int?)request["PowerLevel"] ?? 0);
                tutorialStage = (bool?)request["Tutorial"] ?? false;
                Account.CurrentLeagueStage = null;
                var reply = State();
                reply.CurrentStage = Account.CurrentStage;
                return reply;
            };

            posts["Stage/Start"] = request =>
            {
                var stage = Account.CurrentStage;
                if (stage == null || stageStarted)
                {
                    throw new RequestError("No stage selected.");
                }
                if (stage.TicketCost > 0)
                {
                    var tickets = Timer(ticketTimer);
                    if (tickets.Tickets < stage.TicketCost)
                    {
                        throw new RequestError("Not enough tickets.");
                    }
                    tickets.Tickets -= stage.TicketCost;
                }
                Account.Spend(Currency.Supply, stage.SupplyCost);
                stageStarted = true;
                var reply = State();
                reply.ServerTimers = Account.Timers;
                return reply;
            };

            posts["Stage/End"] = EndStage;
        }

        /// <summary>
        /// A stage to start; one played for a ticket names the timer it takes it from.
        /// </summary>
        private void SelectStage(string name, int supplyCost, string ticketTimer, int powerLevel)
        {
            currentLevel = name;
            stageStarted = false;
            tutorialStage = false;
            this.ticketTimer = ticketTimer;
            Account.CurrentStage = new DbCurrentStage
            {
                _id = Guid.NewGuid().ToString("N"),
                SupplyCost = supplyCost,
                TicketCost = ticketTimer != null ? 1 : 0,
                PowerLevel = powerLevel,
            };
        }

        private PlayerResponse EndStage(JObject request)
        {
            var stage = Account.CurrentStage;
            if (stage == null || !(stageStarted || tutorialStage) || (string)request["CurrentStageId"] != stage._id)
            {
                throw new RequestError("That stage was not started.");
            }
            Account.CurrentStage = null;
            stageStarted = false;
            Account.Player.CurrentStageSeed = Account.Random.Next();

            var reply = State();
            var won = ((int?)request["Stars"] ?? 0) > 0;
            if (!won)
            {
                Account.CurrentLeagueStage = null;
                return reply;
            }

            var experience = Rules.Experience(ExperienceEventType.LevelWon);
            Account.AddWarchiefExperience(experience);
            var unitExperience = (int)Math.Ceiling((Rules.Settings != null ? Rules.Settings.UnitXPRatio : 0f) * experience);
            var xpReward = new DbXPReward { UnitXPReward = new List<DbUnitXPReward>() };
            foreach (var unitId in ((JArray)request["ArmyUnits"] ?? new JArray()).Select(u => (UpgradeId)(int)u).Distinct())
            {
                var unit = Account.Upgrade(unitId);
                unit.Experience += unitExperience;
                Account.LevelUpFromExperience(unit);
                xpReward.UnitXPReward.Add(new DbUnitXPReward { UnitId = (int)unitId, UnitXP_Now = unit.Experience, UnitLevel_Now = unit.Level });
            }
            reply.XPReward = xpReward;
            reply.StageReward = new DbStageReward { XPReward = xpReward };

            if (Account.CurrentLeagueStage != null)
            {
                WinLeagueStage(Account.CurrentLeagueStage);
                Account.CurrentLeagueStage = null;
                reply.PlayerLeagueGroup = Account.Player.LeagueGroup;
                reply.LeagueGroup = Account.LeagueGroup;
                return reply;
            }

            LevelRule level;
            if (currentLevel != null && Rules.Levels.TryGetValue(currentLevel, out level))
            {
                var template = (level.Templates ?? new List<string>()).AsEnumerable().Reverse()
                    .Select(name => Rules.LevelTemplates.ContainsKey(name) ? Rules.LevelTemplates[name] : null);
                var loot = level.TemplateOverride != null && !string.IsNullOrEmpty(level.TemplateOverride.Loot) ? level.TemplateOverride.Loot
                    : template.Where(t => t != null && !string.IsNullOrEmpty(t.Loot)).Select(t => t.Loot).FirstOrDefault();
                var shards = level.TemplateOverride != null && !string.IsNullOrEmpty(level.TemplateOverride.ShardLoot) ? level.TemplateOverride.ShardLoot
                    : template.Where(t => t != null && !string.IsNullOrEmpty(t.ShardLoot)).Select(t => t.ShardLoot).FirstOrDefault();
                QueueLoot(LootSourceType.Campaign, loot, shards, level.LootLevel);
            }
            return reply;
        }

        /// <summary>
        /// The loot extra opens are had for: once a loot, bought or for an ad, as the chest panel
        /// offers them.
        /// </summary>
        private DbLoot ExtraOpensLoot()
        {
            var loot = FirstLoot();
            if (loot.ExtraOpensPurchased || loot.ExtraOpensAdWatched)
            {
                throw new RequestError("Extra opens already had.");
            }
            return loot;
        }

        private DbLoot FirstLoot()
        {
            var queue = Account.Player.LootQueue;
            if (queue.Count == 0)
            {
                throw new RequestError("No loot to open.");
            }
            return queue[0];
        }

        /// <summary>
        /// Draws a loot from a loot rule: chests of rarities drawn by weight, each holding content
        /// drawn from its rarity's table at the loot level, and the fixed content, given at once.
        /// </summary>
        public void QueueLoot(LootSourceType source, string lootName, string shardLootName, int lootLevel)
        {
            LootRule rule;
            if (string.IsNullOrEmpty(lootName) || !Rules.Loot.TryGetValue(lootName, out rule) || rule.Tables == null || rule.Tables.Count == 0)
            {
                return;
            }
            ShardLootRule shards;
            Rules.ShardLoot.TryGetValue(shardLootName ?? string.Empty, out shards);

            var loot = new DbLoot
            {
                Source = source,
                LootRuleName = lootName,
                Chests = new List<DbChest>(),
                FixedChests = new List<DbChest>(),
                ChestRarityCounts = new List<int>(),
                ChestsAvailable = 1,
            };
            for (var i = 0; i < ChestsOffered; i++)
            {
                var table = Account.Pick(rule.Tables, t => t.Weight);
                var level = (table.Levels ?? new List<WeightedLootLevelRule>()).Where(l => l.Level <= lootLevel).OrderBy(l => l.Level).LastOrDefault();
                if (level == null || level.Weights == null || level.Weights.Count == 0)
                {
                    continue;
                }
                var chest = Chest(Account.Pick(level.Weights, w => w.Weight).Content, shards);
                if (chest == null)
                {
                    continue;
                }
                chest.Rarity = table.Rarity;
                loot.Chests.Add(chest);
                while (loot.ChestRarityCounts.Count <= table.Rarity)
                {
                    loot.ChestRarityCounts.Add(0);
                }
                loot.ChestRarityCounts[table.Rarity]++;
            }

            var fixedLevel = (rule.FixedLevels ?? new List<FixedLootLevelRule>()).Where(l => l.Level <= lootLevel).OrderBy(l => l.Level).LastOrDefault();
            foreach (var content in fixedLevel != null && fixedLevel.ContentList != null ? fixedLevel.ContentList : new List<LootContentRule>())
            {
                var chest = Chest(content, shards);
                if (chest == null)
                {
                    continue;
                }
                chest.Opened = true;
                Account.Give(chest);
                loot.FixedChests.Add(chest);
            }
            Account.Player.LootQueue.Add(loot);
        }

        /// <summary>
        /// Null for content that can't be given: shards with no shard table, items with no
        /// experience item in the rules.
        /// </summary>
        private DbChest Chest(LootContentRule content, ShardLootRule shards)
        {
            var step = Math.Max(1, content.Step);
            var chest = new DbChest
            {
                Content = content.Type,
                Amount = content.MinAmount + step * Account.Random.Next(Math.Max(0, content.MaxAmount - content.MinAmount) / step + 1),
            };
            if (content.Type == LootContentType.Shards)
            {
                if (shards == null || shards.Weights == null || shards.Weights.Count == 0)
                {
                    return null;
                }
                var weight = Account.Pick(shards.Weights, w => w.Weight);
                UpgradeId named;
                chest.UpgradeId = System.Enum.TryParse(weight.UpgradeName, out named) ? named : (UpgradeId)weight.UpgradeId;
            }
            if (content.Type == LootContentType.Experience)
            {
                var items = Rules.ConsumableItems.Values.Where(item => item.Type == ConsumableItemType.AddExperience).ToList();
                if (items.Count == 0)
                {
                    return null;
                }
                chest.ConsumableItemId = items[Account.Random.Next(items.Count)].DbId;
            }
            return chest;
        }
    }
}
