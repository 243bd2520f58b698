namespace TrollsModel.Rules
{
    /// <summary>
    /// Exposes a read-only upgrade name string.
    /// </summary>
    public interface IUpgradeName
    {
        string UpgradeName { get; }
    }
}
