using System;
using System.Collections.Generic;

namespace Brimedor.Db
{
    /// <summary>
    /// The player's account as the game server stores it. Currencies sit in the order Gold, Supply,
    /// Gems; Unlocks holds UnlockRule.DbId values; SaveGame is the base64 protobuf of GameProgress.
    /// </summary>
    public class DbPlayer
    {
        public string _id;
        public string PlayerName;
        public string AccountName;
        public int AccountRenameCount;
        public DateTime Updated;
        public List<ServerCurrency> Currencies;
        public List<DbUpgrade> Upgrades;
        public List<int> Unlocks;
        public List<DbLoot> LootQueue;
        public List<DbConsumableItem> ConsumableItems;
        public List<DbPlayerMail> Mailbox;
        public DbDailyGems DailyGems;
        public DbWarchief Warchief;
        public DbWarchiefVisuals WarchiefVisuals;
        public string SaveGame;
        public List<DbAchievement> Achievements;
        public DbPlayerLeagueGroup LeagueGroup;
        public int CurrentStageSeed;
    }
}
