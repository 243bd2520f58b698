namespace TrollsModel.Rules
{
    /// <summary>
    /// Gives a rule an offer icon name that can be read and written.
    /// </summary>
    public interface IOfferIconName
    {
        string OfferIconName { get; set; }
    }
}
