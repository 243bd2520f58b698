namespace TrollsModel.Rules
{
    /// <summary>
    /// Exposes a read-only TargetingRule for rules that target.
    /// </summary>
    public interface ITargetingRule
    {
        TargetingRule Targeting { get; }
    }
}
