namespace TrollsModel.Rules
{
    /// <summary>
    /// Exposes a read-only integer SortOrder for ordering items.
    /// </summary>
    public interface ISortOrder
    {
        int SortOrder { get; }
    }
}
