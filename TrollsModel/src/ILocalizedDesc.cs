namespace TrollsModel
{
    /// <summary>
    /// A rule or object whose description is shown through a localisation key.
    /// </summary>
    public interface ILocalizedDesc
    {
        string DescLocalizationKey { get; }
    }
}
