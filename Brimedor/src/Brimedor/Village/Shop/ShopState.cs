namespace Brimedor.Village.Shop
{
    /// <summary>
    /// What a shop panel shows: its offers, that there are none, or that they are loading.
    /// </summary>
    public enum ShopState
    {
        Loading,
        HasOffers,
        NoOffers
    }
}
