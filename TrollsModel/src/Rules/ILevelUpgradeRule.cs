using System.Collections.Generic;

namespace TrollsModel.Rules
{
    /// <summary>
    /// A named rule that also exposes lists of level upgrades and level stats.
    /// </summary>
    public interface ILevelUpgradeRule : INamedRule
    {
        List<LevelUpgradeRule> Upgrades { get; }

        List<LevelStatRule> Stats { get; }
    }
}
