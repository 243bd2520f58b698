namespace Brimedor.Db
{
    /// <summary>
    /// The gems a daily gem offer hands out and whether today's are still to collect.
    /// </summary>
    public class DbDailyGems
    {
        public int Amount;
        public bool Collectable;
    }
}
