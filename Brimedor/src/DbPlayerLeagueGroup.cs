using System;

namespace Brimedor.Db
{
    /// <summary>
    /// The player's place in a league group: the group's id, the tier, the player's index in the
    /// group's player list and the stages offered.
    /// </summary>
    public class DbPlayerLeagueGroup
    {
        public string Id;
        public int Tier;
        public int Index;

        private DbLeagueStage[] stages;

        public event Action OnStagesChanged;

        public DbLeagueStage[] Stages
        {
            get { return stages; }
            set
            {
                stages = value;
                if (OnStagesChanged != null)
                {
                    OnStagesChanged();
                }
            }
        }
    }
}
