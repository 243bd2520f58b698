namespace TrollsModel.Rules
{
    /// <summary>
    /// The range and area kinds are named in their own comments. Self, Grid and SpellLane are fixed
    /// at 6 to 8.
    /// </summary>
    public enum TargetingType
    {
        Default = 0,

        /// <summary>
        /// Match lane selection
        /// </summary>
        All = 1,

        /// <summary>
        /// Last lane uses a weighted-odds offset, so you can hit lanes diagnally
        /// </summary>
        RandomOffset = 2,

        /// <summary>
        /// Last lane uses a fixed offset, so you can hit lanes diagnally every time.
        /// </summary>
        TriLane = 3,

        /// <summary>
        /// For ranged projectiles
        /// </summary>
        Range = 4, 

        /// <summary>
        /// For area buffs
        /// </summary>
        Area = 5, 
        Self = 6,
        Grid = 7,
        SpellLane = 8,
        NoTarget = 9,
    }
}
