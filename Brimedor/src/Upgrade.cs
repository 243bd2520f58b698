using System;
using Brimedor;
using Brimedor.Db;

namespace TrollsModel.Rules
{
    /// <summary>
    /// The player's state of one upgrade: the server's DbUpgrade read through its UpgradeRule.
    /// Level 0 is locked; a mine's harvest grows from HarvestedAt at its level's rate up to its
    /// capacity.
    /// </summary>
    public class Upgrade : IUpgradeName, ILevel, ILocalizedName
    {
        private DbUpgrade dbUpgrade;

        public Upgrade(DbUpgrade dbUpgrade)
        {
            if (dbUpgrade == null)
            {
                throw new ArgumentNullException("dbUpgrade");
            }

            this.dbUpgrade = dbUpgrade;
        }

        /// <summary>
        /// Replacing the record keeps the experience it gained, for the reward panels.
        /// </summary>
        public DbUpgrade DbUpgrade
        {
            get { return dbUpgrade; }
            set
            {
                LastExperienceGainAmount = Math.Max(0, value.Experience - dbUpgrade.Experience);
                dbUpgrade = value;
            }
        }

        public UpgradeId Id { get { return dbUpgrade._id; } }

        public string UpgradeName { get { return dbUpgrade._id.ToString(); } }

        public UpgradeRule Rule { get { return global::Rules.Upgrades.TryGetValue(UpgradeName); } }

        public UpgradeType Type { get { return Rule != null ? Rule.Type : default(UpgradeType); } }

        public string NameLocalizationKey { get { return Rule != null ? Rule.NameLocalizationKey : UpgradeName; } }

        public int Level { get { return dbUpgrade.Level; } }

        public int Experience { get { return dbUpgrade.Experience; } }

        public int LastExperienceGainAmount { get; private set; }

        public int Stars { get { return dbUpgrade.Stars; } }

        public int Shards { get { return dbUpgrade.Shards; } }

        public DateTime HarvestedAt { get { return dbUpgrade.HarvestedAt.ToUniversalTime(); } }

        /// <summary>
        /// The rule of the next level, the one an upgrade would reach; null at the highest level.
        /// </summary>
        public UpgradeLevelRule LevelRule { get { return Upgrades.FindNextUpgradeLevelRule(this); } }

        /// <summary>
        /// Shards gathered towards the next star, 0 to 1; 1 once every star is reached.
        /// </summary>
        public float NextStarProgress
        {
            get
            {
                var shardsRequired = Rule != null ? Rule.ShardsRequired : null;
                if (shardsRequired == null || Stars >= shardsRequired.Count || shardsRequired[Stars] <= 0)
                {
                    return 1f;
                }

                return Math.Min(1f, Shards / (float)shardsRequired[Stars]);
            }
        }

        /// <summary>
        /// A locked upgrade with the shards its first star asks for can be unlocked.
        /// </summary>
        public bool Unlockable
        {
            get
            {
                var rule = Rule;
                return Level == 0
                    && rule != null
                    && !rule.ComingSoon
                    && rule.ShardsRequired != null
                    && rule.ShardsRequired.Count > 0
                    && Shards >= rule.ShardsRequired[0];
            }
        }

        /// <summary>
        /// Rate of a mine at its level; 0 for anything else.
        /// </summary>
        public float CurrentCurrencyPerSecond
        {
            get
            {
                var levelRule = Harvest.Instance.IsCurrencyMine(this) ? BuildingService.LevelRule(this) : null;
                return levelRule != null ? levelRule.CurrencyPerSecond : 0f;
            }
        }

        /// <summary>
        /// What a mine holds now: its rate times the seconds since HarvestedAt, up to its capacity.
        /// None for anything that is not a mine.
        /// </summary>
        public CurrencyValue HarvestAmount
        {
            get
            {
                if (Type != UpgradeType.Building || Level <= 0)
                {
                    return CurrencyValue.None;
                }

                var levelRule = BuildingService.LevelRule(this);
                if (levelRule == null || levelRule.Currency == Currency.None || levelRule.CurrencyPerSecond <= 0)
                {
                    return CurrencyValue.None;
                }

                var seconds = Math.Max(0, (Clock.UtcNow - HarvestedAt).TotalSeconds);
                var amount = (int)Math.Min(levelRule.CurrencyCapacity, Math.Floor(seconds * levelRule.CurrencyPerSecond));
                return new CurrencyValue(levelRule.Currency, amount);
            }
        }

        public int CurrencyAmount { get { return HarvestAmount.Value; } }

        /// <summary>
        /// Raises the level locally, as the reward panels do once the experience reaches it; the
        /// server's next reply replaces it.
        /// </summary>
        public void IncreaseLevel()
        {
            dbUpgrade.Level++;
        }
    }
}
