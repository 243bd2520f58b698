using System;
using TrollsModel.Rules;

namespace Brimedor.Db
{
    /// <summary>
    /// One upgrade of the player as the server stores it: level 0 is locked. Shards and Stars grow
    /// the unit's rank, Experience its level; HarvestedAt is when a mine was last emptied.
    /// </summary>
    public class DbUpgrade
    {
        public UpgradeId _id;
        public int Level;
        public int Experience;
        public int Stars;
        public int Shards;
        public DateTime HarvestedAt;
    }
}
