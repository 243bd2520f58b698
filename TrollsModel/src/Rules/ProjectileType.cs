namespace TrollsModel.Rules
{
    /// <summary>
    /// How a projectile moves. Keep the values fixed.
    /// </summary>
    public enum ProjectileType
    {
        Default = 0,

        /// <summary>
        /// Twinkles down into the slot they land in
        /// </summary>
        Falling = 1,
        Lobbing = 2,
        Seeking = 3,
        TriLane = 4,
    }
}
