namespace TrollsModel.Rules
{
    /// <summary>
    /// Exposes a read-only integer PowerLevel, implemented by PowerLevelBudgetRule.
    /// </summary>
    public interface IPowerLevelFilter
    {
        int PowerLevel { get; }
    }
}
