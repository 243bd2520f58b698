/*
 * Base for services that pair entity rules of type TRule with upgrade rules, reporting which
 * entities and upgrades are unlocked, selectable, unlockable or upgradeable. Subclasses supply
 * All, IsCategory and Type. Upgrade rules are drawn from Rules.Upgrades by the UpgradeType that
 * Type returns, and an entity is linked to its upgrade rule when the entity's Name equals the
 * rule's UpgradedEntityName. Unlock and upgrade checks go through the shared Upgrades singleton.
 */
using System.Collections.Generic;
using System.Linq;
using TrollsModel.Rules;

namespace Brimedor
{
    public abstract class AbstractEntityService<TService, TRule> : ServiceSingleton<TService>
        where TService : class
        where TRule : INamedRule, ISelectable
    {
        #region Queries

        public IEnumerable<Upgrade> UnlockedUpgrades
        {
            // Keeps only upgrades whose rule, found through Upgrades.UpgradeRule by UpgradeName,
            // has a Type exactly equal to Type(). AllOfType instead accepts any shared flag bit,
            // so a rule with combined flags can pass there but fail here.
            get { return Singleton<Upgrades>.Instance.AvailableUpgrades.Where(Is); }
        }

        public IEnumerable<Upgrade> SelectableUpgrades
        {
            get
            {
                // Builds a new list on every read, mapping each selectable upgrade rule to its
                // Upgrade through the Upgrades singleton.
                var list = new List<Upgrade>();
                foreach (var rule in SelectableUpgradeRules)
                {
                    list.Add(Singleton<Upgrades>.Instance.Upgrade(rule));
                }
                return list;
            }
        }

        public IEnumerable<UpgradeRule> AllUpgradeRules
        {
            get { return AllOfType(Type()); }
        }

        public int Count
        {
            get { return All().Count(); }
        }

        public IEnumerable<UpgradeRule> UnlockedUpgradeRules
        {
            get { return IsUnlocked(Type()); }
        }

        public IEnumerable<UpgradeRule> SelectableUpgradeRules
        {
            get { return UnlockedUpgradeRules.Where(IsSelectable); }
        }

        public IEnumerable<Upgrade> UnlockableUpgrades
        {
            get { return UnlockedUpgrades.Where(Singleton<Upgrades>.Instance.CanUnlock); }
        }

        public IEnumerable<Upgrade> UpgradeableUpgrades
        {
            get { return SelectableUpgrades.Where(Singleton<Upgrades>.Instance.CanUpgrade); }
        }

        public UpgradeRule UpgradeRule(INamedRule entityName)
        {
            return UpgradeRule(entityName.Name);
        }

        public UpgradeRule UpgradeRule(string entityName)
        {
            // Returns the first upgrade rule of this service's type whose UpgradedEntityName
            // equals the name, or null when none matches.
            return AllUpgradeRules.FirstOrDefault(rule => rule.UpgradedEntityName == entityName);
        }

        public IEnumerable<TRule> Selectable
        {
            get { return All().Where(IsSelectable).Where(IsUnlocked); }
        }

        public int SelectableCount
        {
            // Applies the same two filters as Selectable and counts the result without exposing a
            // sequence.
            get { return All().Where(IsSelectable).Count(IsUnlocked); }
        }

        public IEnumerable<TRule> Unlocked
        {
            get { return All().Where(IsUnlocked); }
        }

        public int UnlockedeCount
        {
            get { return All().Count(IsUnlocked); }
        }

        /// <summary>
        /// Entity-side unlock check. It finds the entity's upgrade rule by name and asks Upgrades
        /// whether that rule is unlocked. When no rule matches, null is passed to that call.
        /// </summary>
        private bool IsUnlocked(TRule rule)
        {
            var ruleResult = UpgradeRule(rule.Name);
            return Singleton<Upgrades>.Instance.IsUnlocked(ruleResult);
        }

        public bool IsAnyCategory(TRule rule, string[] categories)
        {
            foreach (var category in categories)
            {
                if (IsCategory(rule, category))
                {
                    return true;
                }
            }
            return false;
        }

        #endregion

        #region helpers

        public bool Exists(string ruleName)
        {
            return All().Any(rule => rule.Name == ruleName);
        }

        public TRule Rule(UpgradeRule upgradeRule)
        {
            return All().FirstOrDefault(rule => rule.Name == upgradeRule.UpgradedEntityName);
        }

        /// <summary>
        /// Returns false when no entity in All() carries the upgrade's UpgradedEntityName.
        /// </summary>
        public bool IsSelectable(UpgradeRule upgradeRule)
        {
            var rule = Rule(upgradeRule);
            return rule != null && rule.Selectable;
        }

        #endregion

        #region helpers for is

        public abstract bool IsCategory(TRule rule, string category);
        public abstract IEnumerable<TRule> All();

        private bool IsSelectable(TRule rule)
        {
            return rule.Selectable;
        }

        private bool Is(TRule rule)
        {
            return Is(Upgrades.UpgradeRule(rule.Name));
        }

        private bool Is(Upgrade upgrade)
        {
            return Is(Upgrades.UpgradeRule(upgrade.UpgradeName));
        }

        private bool Is(UpgradeRule upgradeRule)
        {
            return upgradeRule != null && upgradeRule.Type == Type();
        }

        protected abstract UpgradeType Type();

        /// <summary>
        /// A rule matches when it shares any bit with the flag. With a flag of 0b0110, rules typed
        /// 0b0100 or 0b0011 match and 0b1000 does not. Null entries are skipped.
        /// </summary>
        private static IEnumerable<UpgradeRule> AllOfType(UpgradeType flag)
        {
            return Rules.Upgrades.Values.Where(rule => rule != null && (rule.Type & flag) != 0);
        }

        private static IEnumerable<UpgradeRule> IsUnlocked(UpgradeType flag)
        {
            return Rules.Upgrades.Values.Where(rule => rule != null && (rule.Type & flag) != 0 && Singleton<Upgrades>.Instance.IsUnlocked(rule));
        }

        #endregion
    }
}
