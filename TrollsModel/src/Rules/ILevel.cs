namespace TrollsModel.Rules
{
    /// <summary>
    /// Exposes a read-only integer Level for types that have one.
    /// </summary>
    public interface ILevel
    {
        int Level { get; }
    }
}
