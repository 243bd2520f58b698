// Stand-in for the game server's store: the one player's account, kept in memory, with the
// bookkeeping every path shares (currencies, experience, loot).
using System;
using System.Collections.Generic;
using System.Linq;
using Brimedor.Db;
using TrollsModel.Rules;

namespace GameServer
{
    public class Account
    {
        private readonly RuleFiles rules;
        private readonly Random random = new Random();

        public Account(RuleFiles rules, DateTime now)
        {
            this.rules = rules;
            Player = new DbPlayer
            {
                _id = Guid.NewGuid().ToString("N"),
                PlayerName = "Player",
                Updated = now,
                Currencies = new List<ServerCurrency>(),
                Upgrades = new List<DbUpgrade>(),
                Unlocks = new List<int>(),
                LootQueue = new List<DbLoot>(),
                ConsumableItems = new List<DbConsumableItem>(),
                Mailbox = new List<DbPlayerMail>(),
                DailyGems = new DbDailyGems(),
                Warchief = new DbWarchief { Level = 1 },
                WarchiefVisuals = new DbWarchiefVisuals(),
                Achievements = new List<DbAchievement>(),
                LeagueGroup = new DbPlayerLeagueGroup(),
                CurrentStageSeed = random.Next(),
            };

            foreach (Currency currency in new[] { Currency.Gold, Currency.Supply, Currency.Gems })
            {
                int start;
                var starting = rules.Settings != null && rules.Settings.StartingCurrencies != null
                    && rules.Settings.StartingCurrencies.TryGetValue(currency, out start) ? start : 0;
                Player.Currencies.Add(new ServerCurrency { _id = currency, Gathered = starting });
            }

            foreach (var upgrade in rules.Upgrades.Values)
            {
                Player.Upgrades.Add(new DbUpgrade { _id = upgrade.UpgradeId, Level = upgrade.StartingLevel, HarvestedAt = now });
            }

            foreach (var item in rules.ConsumableItems.Values)
            {
                Player.ConsumableItems.Add(new DbConsumableItem { _id = item.DbId });
            }
        }

        public DbPlayer Player { get; private set; }
        public Random Random { get { return random; } }

        /// <summary>
        /// Mails sent to every player; the player's state of each is in Player.Mailbox.
        /// </summary>
        public readonly List<DbMail> Mails = new List<DbMail>();
        public readonly Dictionary<string, string> SocialIds = new Dictionary<string, string>();
        public readonly Dictionary<string, string> Guests = new Dictionary<string, string>();
        public readonly List<DbTimer> Timers = new List<DbTimer>();
        public DbCurrentStage CurrentStage;
        public DbLeagueStage CurrentLeagueStage;
        public DbLeagueGroup LeagueGroup;
        public DateTime LeagueStartedAt;
        public int LeagueTier;
        public int DailyGemsDaysLeft;
        public DateTime DailyGemsNextAt;

        public ServerCurrency CurrencyOf(Currency currency)
        {
            var found = Player.Currencies.FirstOrDefault(c => c._id == currency);
            if (found == null)
            {
                throw new RequestError("Unknown currency " + currency + ".");
            }
            return found;
        }

        public int Amount(Currency currency)
        {
            return CurrencyOf(currency).Amount;
        }

        public void Spend(Currency currency, int amount)
        {
            if (amount < 0)
            {
                throw new RequestError("Negative amount.");
            }
            if (Amount(currency) < amount)
            {
                throw new RequestError("Not enough " + currency + ": " + Amount(currency) + " < " + amount + ".");
            }
            CurrencyOf(currency).Spent += amount;
        }

        public void Gather(Currency currency, int amount)
        {
            CurrencyOf(currency).Gathered += amount;
        }

        public void Purchase(Currency currency, int amount)
        {
            CurrencyOf(currency).Purchased += amount;
        }

        /// <summary>
        /// What the player's buildings can store of a currency; gems have no limit.
        /// </summary>
        public int Storage(Currency currency)
        {
            if (currency == Currency.Gems)
            {
                return int.MaxValue;
            }
            var total = 0;
            foreach (var upgrade in Player.Upgrades)
            {
                var level = rules.BuildingLevel(rules.Upgrade(upgrade._id), upgrade.Level);
                int stored;
                if (level != null && level.Storage != null && level.Storage.TryGetValue(currency, out stored))
                {
                    total += stored;
                }
            }
            return total;
        }

        public DbUpgrade Upgrade(UpgradeId id)
        {
            var upgrade = Player.Upgrades.FirstOrDefault(u => u._id == id);
            if (upgrade == null || rules.Upgrade(id) == null)
            {
                throw new RequestError("Unknown upgrade " + id + ".");
            }
            return upgrade;
        }

        public DbConsumableItem Item(int dbId)
        {
            var item = Player.ConsumableItems.FirstOrDefault(i => i._id == dbId);
            if (item == null)
            {
                throw new RequestError("Unknown consumable item " + dbId + ".");
            }
            return item;
        }

        /// <summary>
        /// Adds warchief experience; the level is the highest whose required experience is reached.
        /// </summary>
        public void AddWarchiefExperience(int amount)
        {
            var warchief = Player.Warchief;
            warchief.Experience += amount;
            if (rules.Warchief.Levels == null)
            {
                return;
            }
            foreach (var level in rules.Warchief.Levels)
            {
                if (warchief.Experience >= level.RequiredExperience && level.Level > warchief.Level)
                {
                    warchief.Level = level.Level;
                }
            }
        }

        /// <summary>
        /// Raises a unit's level while its experience reaches the next level and the level's
        /// required upgrade is in place, as the game confirms it.
        /// </summary>
        public void LevelUpFromExperience(DbUpgrade upgrade)
        {
            var rule = rules.Upgrade(upgrade._id);
            while (upgrade.Level > 0 && upgrade.Level < rule.Levels.Count && upgrade.Experience >= rule.Levels[upgrade.Level].RequiresXP
                   && Meets(rule.Levels[upgrade.Level]))
            {
                upgrade.Level++;
            }
        }

        public bool Meets(UpgradeLevelRule level)
        {
            if (level.RequiresWarchiefLevel > Player.Warchief.Level)
            {
                return false;
            }
            if (string.IsNullOrEmpty(level.RequiresUpgrade))
            {
                return true;
            }
            UpgradeRule required;
            if (!rules.Upgrades.TryGetValue(level.RequiresUpgrade, out required))
            {
                return false;
            }
            return Player.Upgrades.Any(u => u._id == required.UpgradeId && u.Level >= level.RequiresLevel);
        }

        /// <summary>
        /// Gives shards of a unit; a star is reached each time the shards reach the next star's count.
        /// </summary>
        public void AddShards(DbUpgrade upgrade, int amount)
        {
            upgrade.Shards += amount;
            var required = rules.Upgrade(upgrade._id).ShardsRequired;
            while (upgrade.Level > 0 && required != null && upgrade.Stars < required.Count && upgrade.Shards >= required[upgrade.Stars])
            {
                upgrade.Shards -= required[upgrade.Stars];
                upgrade.Stars++;
            }
        }

        /// <summary>
        /// Gives what a chest holds.
        /// </summary>
        public void Give(DbChest chest)
        {
            switch (chest.Content)
            {
                case LootContentType.Gold:
                    Gather(Currency.Gold, chest.Amount);
                    break;
                case LootContentType.Supply:
                    Gather(Currency.Supply, chest.Amount);
                    break;
                case LootContentType.Gems:
                    Gather(Currency.Gems, chest.Amount);
                    break;
                case LootContentType.Experience:
                    Item(chest.ConsumableItemId).Gathered += chest.Amount;
                    break;
                case LootContentType.Shards:
                    AddShards(Upgrade(chest.UpgradeId), chest.Amount);
                    break;
                case LootContentType.WarchiefExperience:
                    AddWarchiefExperience(chest.Amount);
                    break;
            }
        }

        public T Pick<T>(IList<T> entries, Func<T, float> weight)
        {
            var total = entries.Sum(weight);
            var roll = (float)random.NextDouble() * total;
            foreach (var entry in entries)
            {
                roll -= weight(entry);
                if (roll < 0)
                {
                    return entry;
                }
            }
            return entries.Last();
        }
    }

    /// <summary>
    /// A request the account refuses; answered with an error status and this message.
    /// </summary>
    public class RequestError : Exception
    {
        public RequestError(string message) : base(message)
        {
        }
    }
}
