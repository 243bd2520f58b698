/*
 * Answers spell questions from the loaded rules and the player's upgrades: which level entry
 * applies, gem cost, recharge times, icons, the star-based damage multiplier, and which spells can
 * be unlocked or upgraded now. Most lookups read the player's level from Upgrades.Instance and the
 * SpellRule from Rules.Spells, then turn the 1-based level into a clamped index into Levels.
 * Missing data mostly falls back to null, zero, one or an empty string instead of throwing, while
 * Stars and CanUnclockOrUpgradeSpell read their inputs without null checks.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using TrollsModel.Rules;
using UnityEngine;

namespace Brimedor
{
    public class SpellService : AbstractEntityService<SpellService, SpellRule>
    {
        /// <summary>
        /// Shared static instances placed at Vector2.zero; the fields are readonly but the objects
        /// are the same for every caller.
        /// </summary>
        public static readonly SpellEffectSource Source = new SpellEffectSource(Vector2.zero);
        public static readonly PositionEffectTarget Target = new PositionEffectTarget(Vector2.zero);

        /// <summary>
        /// Finds the level entry for the player's current level of this spell; returns null with a
        /// warning if the upgrade, the spell rule or its Levels list is missing or empty.
        /// </summary>
        public static SpellLevelRule GetCurrentSpellLevelRule(string spellName)
        {
            var upgrade = Upgrades.Instance.Upgrade(spellName);
            if (upgrade == null)
            {
                Log.WarnNullRef("Rules", "Upgrade '" + spellName + "' not found in upgrade rules.");
                return null;
            }
            var count = upgrade.Level;
            var spellRule = Rules.Spells.TryGetValue(spellName);
            if (spellRule == null)
            {
                Log.WarnNullRef("Rules", "Spell '" + spellName + "' not found in spell rules.");
                return null;
            }
            if (spellRule.Levels == null || spellRule.Levels.Count == 0)
            {
                Log.WarnNullRef("Rules", "Spell '" + spellName + "' has no Levels in spell rules.");
                return null;
            }
            // The 1-based upgrade level becomes a 0-based index, clamped to the list: with 5
            // levels, level 0 gives index 0, level 3 gives 2 and level 9 gives 4.
            int level = Mathf.Clamp(count - 1, 0, spellRule.Levels.Count - 1);
            return spellRule.Levels[level];            
        }

        /// <summary>
        /// The star count indexes StarDamageMultipliers directly, so the table needs an entry for
        /// every star count a spell can have; values under 1 are logged and replaced by 1.
        /// </summary>
        public float GetDamageMultiplier(string spellName)
        {
            float multiplier = Rules.Settings.Battle.StarDamageMultipliers[Stars(spellName)];

            if (multiplier < 1f)
            {
                Log.Error("Stage", "DamageMultiplier cannot be less than 1.");
                return 1f;
            }

            return multiplier;
        }

        /// <summary>
        /// There is no null check here, so the upgrade must exist in Upgrades.Instance for this
        /// name.
        /// </summary>
        public static int Stars(string spellName)
        {
            var upgrade = Upgrades.Instance.Upgrade(spellName);
            return upgrade.Stars;
        }

        /// <summary>
        /// Gem cost of the player's current level of the spell, or 0 when no level entry is found.
        /// </summary>
        public int GemCost(string spellName)
        {
            var spellLevelRule = GetCurrentSpellLevelRule(spellName);
            return spellLevelRule != null ? spellLevelRule.GemCost : 0;
        }

        public static SpellRule GetRule(UpgradeRule upgradeRule)
        {
            return GetRule(upgradeRule.UpgradedEntityName);
        }

        public static SpellRule GetRule(string spellName)
        {
            return Rules.Spells.TryGetValue(spellName);
        }

        /// <summary>
        /// Falls back to 1, not 0, when no level entry is found.
        /// </summary>
        public static int GetRechargeTime(string spellName)
        {
            var spellLevelRule = GetCurrentSpellLevelRule(spellName);

            if (spellLevelRule != null)
                return spellLevelRule.RechargeTime;

            return 1;
        }

        public static int GetInitialRechargeTime(string spellName)
        {
            // The debug FastRecharge flag skips the rule lookup and makes the spell ready at once.
            if (Singleton<DebugSettings>.Instance.FastRecharge)
                return 0;

            var spellLevelRule = GetCurrentSpellLevelRule(spellName);

            if (spellLevelRule != null)
                return spellLevelRule.InitialRechargeTime;

            return 0;
        }

        /// <summary>
        /// Same result as GemCost, but keyed by the rule's UpgradedEntityName and usable without an
        /// instance.
        /// </summary>
        public static int GetCost(UpgradeRule rule)
        {
            var spellLevelRule = GetCurrentSpellLevelRule(rule.UpgradedEntityName);
            if (spellLevelRule == null)
                return 0;
            return spellLevelRule.GemCost;
        }

        /// <summary>
        /// Returns an empty string when no spell rule matches the upgrade's entity name.
        /// </summary>
        public static string GetIconName(UpgradeRule rule)
        {
            var spellRule = GetRule(rule.UpgradedEntityName);
            return spellRule != null ? spellRule.IconName : string.Empty;
        }

        public static string GetOfferIconName(UpgradeRule rule)
        {
            var spellRule = GetRule(rule.UpgradedEntityName);
            return spellRule != null ? spellRule.OfferIconName : string.Empty;
        }

        /// <summary>
        /// Usable as a Comparison for sorting; the order comes entirely from
        /// PlayerEntityService.SortOrder.
        /// </summary>
        public static int Sort(SpellRule x, SpellRule y)
        {
            return PlayerEntityService.SortOrder(x, y);
        }

        /// <summary>
        /// All LevelRule overloads end in the SpellRule version below, using a given level instead
        /// of the player's current one.
        /// </summary>
        public static SpellLevelRule LevelRule(Upgrade upgrade)
        {
            return LevelRule(upgrade.Rule, upgrade.Level);
        }

        public static SpellLevelRule LevelRule(UpgradeRule upgradeRule, int level)
        {
            var spell = GetRule(upgradeRule);
            return LevelRule(spell, level);
        }

        public static SpellLevelRule LevelRule(string spellName, int level)
        {
            var spell = GetRule(spellName);
            return LevelRule(spell, level);
        }

        /// <summary>
        /// Unlike GetCurrentSpellLevelRule, this logs nothing and returns null only for a null
        /// spell or an empty Levels list; the level is clamped the same way, so level 0 also maps
        /// to the first entry.
        /// </summary>
        public static SpellLevelRule LevelRule(SpellRule spell, int level)
        {
            if (spell == null)
                return null;
            if (spell.Levels.Count == 0)                
                return null;
            var index = level - 1;
            var clamp = Mathf.Clamp(index, 0, spell.Levels.Count - 1);
            return spell.Levels[clamp];
        }

        public override IEnumerable<SpellRule> All()
        {
            return Rules.Spells.Values;
        }

        protected override UpgradeType Type()
        {
            return UpgradeType.Spell;
        }       

        /// <summary>
        /// A rule with no Categories list belongs to no category.
        /// </summary>
        public override bool IsCategory(SpellRule rule, string category)
        {
            return rule.Categories != null && rule.Categories.Contains(category);
        }

        /// <summary>
        /// Builds a new list of the available upgrades that pass CanUnclockOrUpgradeSpell.
        /// </summary>
        public void GetUnlockableOrUpgradableSpells([NotNull] out List<Upgrade> units)
        {
            units = Upgrades.Instance.AvailableUpgrades.Where(CanUnclockOrUpgradeSpell).ToList();
        }

        public static bool CanUnclockOrUpgradeSpell([NotNull] Upgrade upgrade)
        {
            // Spells only, and never ones marked ComingSoon. Levels[upgrade.Level] is the next
            // level's entry, so it must exist: with 4 levels, level 4 is already the top and
            // returns false.
            if (upgrade.Type != UpgradeType.Spell || upgrade.Rule.ComingSoon || upgrade.Level >= upgrade.Rule.Levels.Count) return false;

            // The next level entry names an upgrade and level the player must already have; this
            // checks that requirement through the game-progress conditions.
            bool result = GameProgressConditions.Check(new GameProgressConditionRule
            {
                Type = GameProgressConditionType.HasUpgrade,
                Upgrade = upgrade.Rule.Levels[upgrade.Level].RequiresUpgrade,
                UpgradeLevel = upgrade.Rule.Levels[upgrade.Level].RequiresLevel
            });
            if (!result) return false;

            // The next level's gold cost must not exceed current gold; an equal amount is enough.
            return upgrade.Rule.Levels[upgrade.Level].GoldCost <= Currencies.Get(Currency.Gold);
        }
    }
}
