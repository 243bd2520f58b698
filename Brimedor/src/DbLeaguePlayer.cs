namespace Brimedor.Db
{
    /// <summary>
    /// One player of a league group; Difficulty is the league points won.
    /// </summary>
    public class DbLeaguePlayer
    {
        public string PlayerName;
        public int Difficulty;
    }
}
