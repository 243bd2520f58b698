using TrollsModel.Rules;

namespace Brimedor.Db
{
    /// <summary>
    /// One chest and what it holds: an amount of Content, of a consumable item or of an upgrade's
    /// shards.
    /// </summary>
    public class DbChest
    {
        public bool Opened;
        public LootContentType Content;
        public int Amount;
        public int ConsumableItemId;
        public UpgradeId UpgradeId;
        public int Rarity;

        /// <summary>
        /// A chest without content or amount can't be shown or given.
        /// </summary>
        public bool Valid { get { return Content != LootContentType.None && Amount > 0; } }
    }
}
