/*
 * Server reply describing player state: upgrades, currencies, timers, mailbox, achievements, the
 * current stage, league state and groups, stage and XP rewards, event, daily gems, loot queue,
 * consumable items and warchief.
 */
using TrollsModel.Rules;

using System.Collections.Generic;

using Brimedor.Db;

public class PlayerResponse : ServerResponse
{
    public List<DbUpgrade> Upgrades { get; set; }
    public List<ServerCurrency> Currencies { get; set; }
    public List<DbTimer> ServerTimers;
    /// <summary>
    /// Message is a PlayerResponseCode value rather than free text.
    /// </summary>
    public PlayerResponseCode Message { get; set; } 
    public List<DbPlayerMail> Mailbox;
    public List<DbAchievement> Achievements { get; set; }
    public DbCurrentStage CurrentStage { get; set; }
    public DbGlobalLeagueState GlobalLeagueState;
    public DbStageReward StageReward { get; set; }
    public DbXPReward XPReward { get; set; }
    public DbEvent Event { get; set; }
    public DbPlayerLeagueGroup PlayerLeagueGroup { get; set; }
    public DbLeagueGroup LeagueGroup { get; set; }
    public DbDailyGems DailyGems { get; set; }
    public List<DbLoot> LootQueue { get; set; }
    public List<DbConsumableItem> ConsumableItems { get; set; }
    public DbWarchief Warchief { get; set; }
}
