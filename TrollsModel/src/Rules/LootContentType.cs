namespace TrollsModel.Rules
{
    /// <summary>
    /// Loot content kinds with fixed numbers from None at 0 to Genie at 10. Unset values mean None.
    /// </summary>
    public enum LootContentType
    {
        None = 0,
        Experience = 1,
        Gems = 2,
        Gold = 3,
        Supply = 4,
        Shards = 5,
        WarchiefExperience = 6,
        Mojo = 7,
        Troll = 8,
        Upgrade = 9,
        Genie = 10,
    }
}
