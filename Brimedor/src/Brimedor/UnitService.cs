/*
 * Looks up unit rules and their per-level data in the global rule tables, and derives costs,
 * recharge times and ability timings from them. Most public helpers go through GetRule and then
 * one of two private level resolvers, which clamp the index into the unit's level list. The
 * current-level resolver reads the player's upgrade level, while the other takes an explicit
 * level. The level-up section filters the available upgrades into units that could take XP potions
 * and units that could be unlocked with shards. CanLevelUpWithXpPotions calls ConfirmLevel, which
 * can raise an upgrade's level as a side effect.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using TrollsModel.Rules;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Brimedor
{
	public class UnitService : AbstractEntityService<UnitService, UnitRule>
	{
		public UnitService ()
		{
		}

		#region statics
		public static IEnumerable<UnitRule> SelectableTrolls
		{
			// Player-side selectable units, further narrowed to those the upgrade system reports
			// as unlocked.
			get{ return Rules.Units.Values.Where(IsSelectableTroll).Where(Upgrades.IsUnlocked);}
		}

		public static string GetIconName(UpgradeRule rule)
		{
			UnitRule unit = GetRule(rule.UpgradedEntityName);
			// Returns an empty string rather than null when no unit matches the upgrade's entity
			// name.
			return unit != null ? unit.IconName : string.Empty;
		}

		public static string GetOfferIconName(UpgradeRule rule)
		{
			UnitRule unit = GetRule(rule.UpgradedEntityName);
			return unit != null ? unit.OfferIconName : string.Empty;
		}

		private static bool IsSelectableTroll(UnitRule unitRule)
		{
			return unitRule.Selectable && unitRule.Side.Equals(UnitSide.Player);
		}

		private static bool IsUnit(Upgrade upgrade)
		{
			UpgradeRule upgradeRule = Rules.Upgrades.TryGetValue(upgrade.UpgradeName);
			return upgradeRule.Type == UpgradeType.Unit;
		}

		[CanBeNull]
		public static AbilityRule GetAbility(string unitName, string abilityTag, int level)
		{
			AbilityRule rule = null;
			// This is the only path that returns null; a missing unit, level or ability falls
			// through to the default rule below.
			if (string.IsNullOrEmpty(abilityTag))
			{
				Log.WarnNullRef("Rules", "abilityTag");
				return null;
			}

			UnitLevelRule levelRule = LevelRule(unitName, level);
			if ( levelRule != null
					&& levelRule.Abilities != null)
			{
				rule = levelRule.Abilities.TryGetValue(abilityTag);
			}
			
			if(rule != null)
			{
				return rule;
			}

			// Fallback timings used when the unit, its level or the tagged ability cannot be
			// resolved.
			rule = new AbilityRule()
			{
				CastTime = 2.0f,
				ChargeUp = 0.5f,
				Cooldown = 1.0f,
				Duration = 0.5f,
				MultiAction = 1
			};
			return rule;
		}
		
		public UpgradeRule GetUpgradeRule(UnitRule rule)
		{
			// Scans the upgrade table for the first entry whose upgraded entity is this unit; if
			// none matches, the default pair's Value is null.
			return Rules.Upgrades.FirstOrDefault(u => u.Value.UpgradedEntityName == rule.Name).Value;
		}

		public static int GetRechargeTime(string unitName)
		{
			UnitLevelRule unitLevelRule = GetCurrentUnitLevelRule(unitName);
			if (unitLevelRule != null)
			{
				return unitLevelRule.RechargeTime;
			}

			// Fallback recharge time when no level rule resolves for the unit.
			return 1;
		}

		public static int GetInitialRechargeTime(string unitName)
		{
			// The debug fast-recharge flag overrides rule data and removes the initial wait
			// entirely.
			if (Singleton<DebugSettings>.Instance.FastRecharge)
			{
				return 0;
			}

			UnitLevelRule unitLevelRule = GetCurrentUnitLevelRule(unitName);
			if (unitLevelRule != null)
			{
				return unitLevelRule.InitialRechargeTime;
			}

			return 0;
		}

		public static UnitRule GetRule(UpgradeRule upgradeRule)
		{
			if (upgradeRule == null)
			{
				Log.ErrorNullRef("UnitService", "UpgradeRule");
				return null;
			}

			return GetRule(upgradeRule.UpgradedEntityName);
		}

		public static UnitRule GetRule(string unitName)
		{
			if (string.IsNullOrEmpty(unitName))
			{
				Log.ErrorNullRef("UnitService", "unitName");
				return null;
			}

			return Rules.Units.TryGetValue(unitName);
		}

		[CanBeNull]
		private static UnitLevelRule GetCurrentUnitLevelRule(UnitRule unit)
		{
			if (unit == null)
			{
				Log.WarnNullRef("Unit", "unit");
				return null;
			}

			if (unit.Levels == null)
			{
				return null;
			}

			if (unit.Levels.Count == 0)
			{
				return null;
			}
			
			// Non-player units always resolve to their first level entry.
			int currentLevel = 0;
			if (unit.Side == UnitSide.Player)
			{
				// i.e if we're current level 1, currentLevel index = 0, unless there's
				// something wrong 
				currentLevel = Upgrades.Instance.UpgradeLevel(unit.Name) - 1;
			}

			// Upgrade levels are 1-based, so a player unit at upgrade level 0 gives -1 and
			// resolves to no level rule.
			if (currentLevel < 0)
			{
				return null;
			}

			int limit = unit.Levels.Count - 1;

			// Levels above the defined list reuse the last entry; with three entries, upgrade
			// level 5 gives index 4, clamped to 2.
			int safeIndex = Mathf.Clamp(currentLevel, 0, limit);
			return unit.Levels[safeIndex];
		}

		[CanBeNull]
		public static UnitLevelRule GetCurrentUnitLevelRule(string unitName)
		{
			UnitRule unit = GetRule(unitName);
			return GetCurrentUnitLevelRule(unit);
		}

		[CanBeNull]
		public static UnitLevelRule LevelRule(Upgrade upgrade)
		{
			return LevelRule(upgrade.Rule, upgrade.Level);
		}

		[CanBeNull]
		public static UnitLevelRule LevelRule(UpgradeRule upgradeRule, int level)
		{
			UnitRule unit = GetRule(upgradeRule);
			return LevelRule(unit, level);
		}

		[CanBeNull]
		public static UnitLevelRule LevelRule(string unitName, int level)
		{
			UnitRule unit = GetRule(unitName);
			return LevelRule(unit, level);
		}

		[CanBeNull]
		private static UnitLevelRule LevelRule(UnitRule unit, int level)
		{
			if (unit == null)
			{
				return null;
			}
			
			if (unit.Levels == null)
			{
				return null;
			}

			if (unit.Levels.Count == 0)
			{
				return null;
			}

			// Unlike the current-level resolver, level 0 or below is clamped to the first entry
			// instead of yielding null; level 0 gives -1, clamped to index 0.
			int current = level - 1;
			int index = Mathf.Clamp(current, 0, unit.Levels.Count - 1);
			return unit.Levels[index];
		}

		public static int GetCost(UpgradeRule rule)
		{
			return GetCost(rule.UpgradedEntityName);
		}

		public static int GetCost(string unit)
		{
			// Cost comes from the unit's current level; 0 when no level rule resolves.
			UnitLevelRule levelRule = GetCurrentUnitLevelRule(unit);
			if (levelRule == null)
			{
				return 0;
			}

			return levelRule.MojoCost;
		}

		public static int Sort(UnitRule x, UnitRule y)
		{
			return PlayerEntityService.SortOrder (x, y);
		}
		#endregion

		#region implemented abstract members of AbstractEntityService

		public override IEnumerable<UnitRule> All()
		{
			return Rules.Units.Values;
		}

		protected override UpgradeType Type()
		{
			return UpgradeType.Unit;
		}

		public override bool IsCategory(UnitRule rule, string category)
		{
			// A null category list means the unit belongs to no category.
			return rule.Categories != null && rule.Categories.Contains(category);
		}
		#endregion
		
		#region level up methods
		public void GetLevelUpWithXpPotionUnits([NotNull] out List<Upgrade> units)
		{
			// Produces a new list from the upgrades currently available, so later changes to that
			// source do not affect it.
			units = Upgrades.Instance.AvailableUpgrades.Where(CanLevelUpWithXpPotions).ToList();
		}

		public void GetUnlockWithShardsUnits([NotNull] out List<Upgrade> units)
		{
			units = Upgrades.Instance.AvailableUpgrades.Where(CanUnlockedWithShards).ToList();
		}
		
		public static bool CanLevelUpWithXpPotions([NotNull] Upgrade upgrade)
		{
			if (upgrade.Type != UpgradeType.Unit)
			{
				return false;
			}

			// A level-0 upgrade never passes this check.
			if (upgrade.Level == 0)
			{
				// this will be added to the unlock pool further down the line
				return false;
			}

			if (upgrade.Rule.ComingSoon)
			{
				return false;
			}
			
			// Levels[Level] holds the next level's requirements; with three level entries, only an
			// upgrade at level 1 gets past this check.
			if (upgrade.Level + 1 >= upgrade.Rule.Levels.Count)
			{
				return false;
			}

			// If level has extra gameprogress requirements (generally used for those units introduced in late Wave 0)
			ConfirmLevel(upgrade);
			// ConfirmLevel above may have raised the level from banked XP, so the bound is checked
			// again before Levels[Level] is indexed.
			if (upgrade.Level + 1 >= upgrade.Rule.Levels.Count)
			{
				return false;
			}

			// Builds a one-off HasUpgrade condition from the next level's prerequisite upgrade and
			// level and checks it against game progress.
			bool progressConditionSatisfied = GameProgressConditions.Check(
				new GameProgressConditionRule()
				{
					Type = GameProgressConditionType.HasUpgrade,
					Upgrade = upgrade.Rule.Levels[upgrade.Level].RequiresUpgrade, 
					UpgradeLevel = upgrade.Rule.Levels[upgrade.Level].RequiresLevel
				});
			
			if (!progressConditionSatisfied)
			{
				return false;
			}
			
			// The XP budget runs up to the first level blocked by an unmet prerequisite, not
			// necessarily the final level.
			int maxXpAllowed = GetXPForCurrentMaxLevel(upgrade.Rule);
			
			// XP to move us to next level.
            int requiredXp = upgrade.Rule.Levels[upgrade.Level].RequiresXP - upgrade.Experience;
			
			return ConsumableItems.CanLevelUpWithoutReachingMax(requiredXp, maxXpAllowed);
		}

		/// <summary>
		/// Treats the first level whose required upgrade is below its required level as the cap;
		/// levels with no requirement or a met requirement are skipped, so the last level is the
		/// cap when none is blocked.
		/// </summary>
		public static int GetXPForCurrentMaxLevel(UpgradeRule rule)
		{
			Upgrade upgrade = Upgrades.Instance.Upgrade(rule.UpgradedEntityName);
			int maxLevelIndex = rule.Levels.Count - 1;
			for(int index = 0; index < rule.Levels.Count; index++)
			{
				UpgradeLevelRule levelRule = rule.Levels[index];

				if (string.IsNullOrEmpty(levelRule.RequiresUpgrade))
				{
					continue;
				}

				if (Upgrades.Instance.UpgradeLevel(levelRule.RequiresUpgrade) >= levelRule.RequiresLevel)
				{
					continue;
				}					
				maxLevelIndex = index;
				break;
			}

			// I need max xp for our trolls, so I don't ask for Potions if not needed.
			int xpRequired = rule.Levels[maxLevelIndex].RequiresXP;
			// The result is that cap level's RequiresXP minus the XP already earned, e.g. 500 -
			// 320 = 180.
			xpRequired -= upgrade.Experience;						
			return xpRequired;
		}

		public static bool CanUnlockedWithShards([NotNull] Upgrade upgrade)
		{
			if (upgrade.Type != UpgradeType.Unit)
			{
				return false;
			}

			if (upgrade.Rule.ComingSoon)
			{
				return false;
			}

			if (upgrade.Level > 0)
			{
				return false;
			}
			// Only unlocked-at-zero unit upgrades not marked coming soon reach here; they need at
			// least the first shard threshold.
			return upgrade.Shards >= upgrade.Rule.ShardsRequired[0];
		}

		public static void ConfirmLevel(Upgrade upgrade)
		{
			if (upgrade.Level == 0)
			{
				return;
			}

			// At or beyond the level count there is no next entry to compare against.
			if (upgrade.Level >= upgrade.Rule.Levels.Count)
			{
				return;
			}

			// Should be capped in login now.
			while (upgrade.Experience >= upgrade.Rule.Levels[upgrade.Level].RequiresXP)
			{
				// Each pass promotes one level while the accumulated XP meets the next level's
				// RequiresXP; 700 XP against thresholds 300 and 600 promotes from level 1 to 3.
				upgrade.IncreaseLevel();
				// Stops before Levels[Level] would be indexed past the end.
				if (upgrade.Level >= upgrade.Rule.Levels.Count)
				{
					// Already set all final stats at highest level in values - just skipping the rest.
					break;
				}
			}
		}
		#endregion
	}
}
