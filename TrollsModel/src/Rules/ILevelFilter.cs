namespace TrollsModel.Rules
{
    /// <summary>
    /// Exposes a read-only integer Level that can be used as a filter value.
    /// </summary>
    public interface ILevelFilter
    {
        int Level { get; }
    }
}
