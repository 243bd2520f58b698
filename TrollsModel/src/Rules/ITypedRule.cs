namespace TrollsModel.Rules
{
    /// <summary>
    /// Exposes a read-only RuleType naming a rule's kind.
    /// </summary>
    public interface ITypedRule
    {
        RuleType Type { get; }
    }
}
