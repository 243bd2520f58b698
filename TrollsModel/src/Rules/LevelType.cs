namespace TrollsModel.Rules
{
    /// <summary>
    /// Level kinds with fixed numbers. Campaign is 0, so unset values default to Campaign, not
    /// None.
    /// </summary>
    public enum LevelType
    {
        Campaign = 0,
        None = 1,
        League = 2,
        Challenge = 3,
        UnitTutorial = 4,
        TimedContent = 5,
        Debug = 6,
        Boss = 7,
    }
}
