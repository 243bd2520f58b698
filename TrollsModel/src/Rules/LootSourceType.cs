namespace TrollsModel.Rules
{
    /// <summary>
    /// Loot source kinds with fixed numbers. None is 0, followed by seven sources.
    /// </summary>
    public enum LootSourceType
    {
        None = 0,
        Achievement = 1,
        Campaign = 2,
        ChestShop = 3,
        DailyLeague = 4,
        League = 5,
        TimedContent = 6,
        SpecialQuest = 7,
    }
}
