/*
 * Currencies with fixed numbers. None is 0, so unset fields mean no currency.
 */
namespace TrollsModel.Rules
{
    public enum Currency
    {
        None = 0,
        Gold = 1,
        Supply = 2,
        Gems = 3,
        Tickets = 4,
        BronzeGem = 5,
        SilverGem = 6,
        GoldGem = 7,
    }
}
