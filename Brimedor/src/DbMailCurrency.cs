using TrollsModel.Rules;

namespace Brimedor.Db
{
    /// <summary>
    /// An amount of one currency a mail gives when collected.
    /// </summary>
    public class DbMailCurrency
    {
        public Currency Currency;
        public int Amount;
    }
}
