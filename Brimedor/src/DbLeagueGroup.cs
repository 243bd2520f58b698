using System;

namespace Brimedor.Db
{
    /// <summary>
    /// A league group: its players and when it finishes.
    /// </summary>
    public class DbLeagueGroup
    {
        public string _id;
        public bool Finished;
        public DateTime FinishAt;
        public DbLeaguePlayer[] Players;
    }
}
