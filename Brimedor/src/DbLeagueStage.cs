namespace Brimedor.Db
{
    /// <summary>
    /// One league stage offered to the player: the seed its level is generated from, its vikings'
    /// level and stars, its power level and the points it gives.
    /// </summary>
    public class DbLeagueStage
    {
        public int Difficulty;
        public int Seed;
        public int VikingLevel;
        public int VikingStars;
        public int PowerLevel;
    }
}
