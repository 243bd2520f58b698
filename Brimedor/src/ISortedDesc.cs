/// <summary>
/// Contract for items that carry a readable and writable integer sort order.
/// </summary>
public interface ISortedDesc
{
    int SortOrder { set; get; }
}
