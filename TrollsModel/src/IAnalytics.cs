namespace TrollsModel
{
    /// <summary>
    /// A rule reported to analytics under a numeric id.
    /// </summary>
    public interface IAnalytics
    {
        int AnalyticsId { get; }
    }
}
