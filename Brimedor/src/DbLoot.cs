using System.Collections.Generic;
using TrollsModel.Rules;

namespace Brimedor.Db
{
    /// <summary>
    /// One entry of the loot queue: the chests to pick from, the chests always given, and how many
    /// of them may be opened.
    /// </summary>
    public class DbLoot
    {
        public LootSourceType Source;
        public string LootRuleName;
        public List<DbChest> Chests;
        public List<DbChest> FixedChests;
        public List<int> ChestRarityCounts;
        public int ChestsAvailable;
        public int ChestsOpened;
        public bool ExtraOpensPurchased;
        public bool ExtraOpensAdWatched;
    }
}
