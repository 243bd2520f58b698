namespace TrollsModel
{
    /// <summary>
    /// A rule or object whose guide text is shown through a localisation key.
    /// </summary>
    public interface ILocalizedGuide
    {
        string GuideLocalizationKey { get; }
    }
}
