/*
 * Fills derived fields on rules after loading. Each rule gets default icon names. Each level in a
 * parent's list gets the parent's name, a 1-based index and its own PostProcess call. Each upgrade
 * stat and value copies the matching previous level's value into OldValue. PostProcess is the
 * entry point for a parent, and PostProcessItem is the shared per-item step. PostProcessLevels
 * runs that step over every level before it links each level's upgrades to the upgrade level
 * before it.
 */
using System;
using System.Collections.Generic;

namespace TrollsModel.Rules
{
	/// <summary>
	/// Contains several methods to help with propagating information between rules during
	/// the post-process step. An example is where a <see cref="UnitRule"/> has a list of
	/// <see cref="UnitLevelRule"/>'s which may need information from its parent.
	/// </summary>
	internal static class PostProcessUtil
	{
		#region Private methods

		/// <summary>
		/// Links one level to the previous one by position: stat i and upgrade i take their
		/// OldValue from entry i of previous. For the first level previous is null, so its OldValue
		/// is left as it was. Each stat and upgrade is then named with its own Name and indexed by
		/// its position.
		/// </summary>
		private static void PostProcessUpgrades(INamedRule named, ILevelUpgradeRule previous, ILevelUpgradeRule current)
		{
			List<LevelStatRule> stats = current.Stats;
			if (stats != null)
			{
				for (int vIndex = 0; vIndex < stats.Count; vIndex++)
				{
					LevelStatRule prevValue = previous != null ? previous.Stats[vIndex] : null;
					LevelStatRule value = stats[vIndex];
					if (value == null) continue;

					if (prevValue != null)
					{
						value.OldValue = prevValue.Value;
					}

					PostProcessItem(value, value.Name, vIndex);
				}
			}

			List<LevelUpgradeRule> upgrades = current.Upgrades;
			if (upgrades != null)
			{
				for (int vIndex = 0; vIndex < upgrades.Count; vIndex++)
				{
					LevelUpgradeRule prevValue = previous != null ? previous.Upgrades[vIndex] : null;
					LevelUpgradeRule value = upgrades[vIndex];
					if (value == null) continue;

					List<UpgradeValue> prevValues = prevValue != null ? prevValue.Values : null;
					List<UpgradeValue> values = value.Values;
					// Values are paired by index, so lists of unequal length throw with the
					// parent's name; e.g. 3 values against 2 at the previous level are rejected.
					if (values != null && prevValues != null)
					{
						if (values.Count != prevValues.Count)
						{
							throw new IndexOutOfRangeException("Value length mismatch in " + named.Name);
						}
						for (int i = 0; i < values.Count; i++)
						{
							UpgradeValue vValue = values[i];
							vValue.OldValue = prevValues[i].Value;
						}
					}

					PostProcessItem(value, value.Name, vIndex);
				}
			}
		}

		private static void PostProcessLevels<TLevel>(INamedRule named, IContainsLevels<TLevel> contains, string namePrefix = "")
		{
			if (named == null) return;
			if (contains == null) return;
			List<TLevel> levels = contains.Levels;
			if (levels == null) return;

			// Every level is named after the parent, so the levels share one name and differ only
			// by Index; e.g. the third level gets Index 3.
			for (int vIndex = 0; vIndex < levels.Count; vIndex++)
			{
				TLevel value = levels[vIndex];
				PostProcessItem(value, named.Name, vIndex, namePrefix);
			}

			// Only levels that implement ILevelUpgradeRule are chained. A level without it is
			// skipped and does not reset previous, so the next upgrade level links to the last one
			// that had it.
			ILevelUpgradeRule previous = null;
			for (int index = 0; index < levels.Count; index++)
			{
				TLevel level = levels[index];
				ILevelUpgradeRule upgrade = level as ILevelUpgradeRule;
				if (upgrade == null) continue;

				PostProcessUpgrades(named, previous, upgrade);
				previous = upgrade;
			}
		}

		/// <summary>
		/// Sets Name for named items. IconName and OfferIconName are filled only where empty, so
		/// values from the data win; e.g. the name Archer gives OfferIcon_Archer.
		/// </summary>
		private static void PostProcessParent<T>(T item, string name, string namePrefix = "")
		{
			// some level based rules need a name (for example a lookup to the parent that contains the level list)
			INamedRule named = item as INamedRule;
			if (named != null)
			{
				named.Name = name;
			}
			IIconName icon = item as IIconName;
			if (icon != null && string.IsNullOrEmpty(icon.IconName))
			{
				icon.IconName = name;
			}
			IOfferIconName offerIcon = item as IOfferIconName;
			if (offerIcon != null && string.IsNullOrEmpty(offerIcon.OfferIconName))
			{
				offerIcon.OfferIconName = "OfferIcon_" + name;
			}
		}

		private static void PostProcessItem<T>(T item, string name, int index = 0, string namePrefix = "")
		{
			PostProcessParent<T>(item, name, namePrefix);

			// pass the index along to each element if it has one (LevelRule)
			IIndexedRule indexed = item as IIndexedRule;
			if (indexed != null)
			{
				// Index is 1-based: position 0 becomes Index 1.
				indexed.Index = index + 1;
			}

			// The item's own PostProcess runs after its name and index are set, so it can use
			// them.
			IPostProcess postProcess = item as IPostProcess;
			if (postProcess != null)
			{
				postProcess.PostProcess();
			}
		}

		#endregion

		#region Public operations

		/// <summary>
		/// Each value is named from its dictionary key. Because level is passed as the index, every
		/// entry gets the same Index, level + 1; with the default 0, every entry gets Index 1.
		/// </summary>
		public static void PostProcessDictionaryName<T>(Dictionary<string, T> dictionary, int level = 0)
			where T : INamedRule
		{
			if (dictionary == null) return;

			foreach (KeyValuePair<string, T> value in dictionary)
			{
				PostProcessItem(value.Value, value.Key, level);
			}
		}

		/// <summary>
		/// Processes the parent first, then its levels. The levels copy the parent's Name, so that
		/// Name must already be set.
		/// </summary>
		public static void PostProcess<TLevelRule>(INamedRule rule, IContainsLevels<TLevelRule> containsLevels, string namePrefix = "")
		{
			PostProcess(rule, namePrefix);
			PostProcessLevels(rule, containsLevels, namePrefix);
		}

		/// <summary>
		/// Passes the rule's own name, so Name does not change and only empty icon names are filled
		/// from it.
		/// </summary>
		public static void PostProcess(INamedRule rule, string namePrefix = "")
		{
			PostProcessParent(rule, rule.Name, namePrefix);
		}
		#endregion
	}
}
