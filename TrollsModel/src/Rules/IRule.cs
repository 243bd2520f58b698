namespace TrollsModel.Rules
{
    /// <summary>
    /// Runs after every rule is loaded, because derived values depend on the other rules.
    /// </summary>
    public interface IRule
    {
        /// <summary>
        /// A chance to set up derived values that depend on full graph of rules
        /// (for example, building a list of all available units for an army)
        /// </summary>
        void PostProcessRules();
    }
}
