namespace Brimedor
{
    /// <summary>
    /// A slot that holds an upgrade rule, at its index in the army.
    /// </summary>
    public interface IUpgradeRuleContainer
    {
        int Index { get; }
    }
}
