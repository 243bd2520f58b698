namespace TrollsModel
{
    /// <summary>
    /// A rule or object whose name is shown through a localisation key.
    /// </summary>
    public interface ILocalizedName
    {
        string NameLocalizationKey { get; }
    }
}
