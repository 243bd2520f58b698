/*
 * Builds one UpgradeRule from a CSV table and adds or replaces it in Rules.Upgrades under the
 * table's name. Per-level values are read row by row from the "Data", "Requires" and "Tutorial"
 * sub-tables, and the row count comes from the "Levels" column of "Data". Shard costs come from an
 * optional "StarRequires" sub-table. Top-level fields are set only when their column exists, so a
 * missing column leaves that property at its default. Export loads always report a failed state.
 */
using Brimedor.DataStructures;
using System;
using System.Collections.Generic;
using System.Reflection;
using TrollsModel.Rules;
using UnityEngine;

namespace Brimedor.CSV.CSVLoaders
{
	public class CSVUpgradeLoader : CSVGenericLoader
	{
		public CSVUpgradeLoader()
		{
		}

		/// <summary>
		/// Export loads are reported as failed, with the table name passed back in the event args.
		/// </summary>
		protected override CSVLoadEventArgs OnCSVExportLoad(ICSVTable table, string name)
		{
			return new CSVLoadEventArgs(CSVLoadEventArgs.LoadState.Failed, new[] { name });
		}

		/// <summary>
		/// Returns false without changing any rules when Rules.Upgrades is null or "Data" has no
		/// "Levels" column; otherwise it stores the rule and returns true.
		/// </summary>
		private bool UpdateUpgradeRules(ICSVTable csv, string name)
		{
			if (Rules.Upgrades == null)
			{
				Log.Error("CSV", "Upgrades Rules are null. Cancelling csv import...");
				return false;
			}

			var upgradeRule = new UpgradeRule();
			upgradeRule.Levels = new List<UpgradeLevelRule>();
			upgradeRule.Name = csv.Name;

			// All three sub-tables are fetched up front because GetLevelRules reads the same row
			// index from each of them.
			var dataCSV = csv.Table("Data");
			var requiresCSV = csv.Table("Requires");
			var tutorialCSV = csv.Table("Tutorial");

			// get rules for level
			// 1 upgrade level = 1 level / x entries in 'Data', 'Requires', 'Tutorial'
			if (dataCSV.Contains("Levels"))
			{
				// The number of values in "Levels" decides how many UpgradeLevelRule entries are
				// created; the "Levels" values themselves are never read.
				GetLevelRules(upgradeRule, dataCSV, requiresCSV, tutorialCSV, "Levels");
			}
			else
			{
				Log.Error("CSV", "No 'Levels' column to create upgrade rule per level");
				return false;
			}

			// get star rules
			if (csv.ContainsTable("StarRequires"))
			{
				// Star data is optional, so a rule without "StarRequires" or without a "Stars"
				// column keeps ShardsRequired unset.
				var starCSV = csv.Table("StarRequires");
				if (starCSV.Contains("Stars"))
				{
					GetStarRules(upgradeRule, starCSV, "Stars");
				}
			}

			// special values
			if (csv.Contains("AutoLevel"))
			{
				upgradeRule.AutoLevel = csv.Value<bool>("AutoLevel", 0);
			}
			if (csv.Contains("StartingLevel"))
			{
				upgradeRule.StartingLevel = csv.Value<int>("StartingLevel", 0);
			}
			if (csv.Contains("Type"))
			{
				// The enum is read through ValuesAs with the enum type and then cast, unlike the
				// other fields, which use the generic Value.
				upgradeRule.Type = (UpgradeType)csv.ValuesAs("Type", typeof(UpgradeType));
			}
			if (csv.Contains("Entity"))
			{
				upgradeRule.UpgradedEntityName = csv.Value<string>("Entity", 0);
			}
			if (csv.Contains("ComingSoon"))
			{
				upgradeRule.ComingSoon = csv.Value<bool>("ComingSoon", 0);
			}

			// load it into game rules
			Rules.Upgrades.AddOrUpdate(csv.Name, upgradeRule);
			return true;
		}

		private void GetStarRules(UpgradeRule upgrade, ICSVTable starRequires, string stars)
		{
			// The row count comes from "Stars", but the costs come from "Shards". For example,
			// three "Stars" values with a "Shards" column give ShardsRequired = Shards[0],
			// Shards[1], Shards[2]; with no "Shards" column the list stays empty.
			int stage = starRequires.ValueCount(stars);
			upgrade.ShardsRequired = new List<int>(stage);

			for (int j = 0; j < stage; j++)
			{
				if (starRequires.Contains("Shards"))
				{
					int neededShardAmount = starRequires.Value<int>("Shards", j);
					upgrade.ShardsRequired.Add(neededShardAmount);
				}
			}
		}

		private void GetLevelRules(UpgradeRule rule, ICSVTable data, ICSVTable requires, ICSVTable tutorial, string scale)
		{
			// Each level i reads row i of every present column, and absent columns leave that
			// level's property at its default.
			int numOfLevels = data.ValueCount(scale);
			for (int i = 0; i < numOfLevels; i++)
			{
				UpgradeLevelRule level = new UpgradeLevelRule();
				// get the data for the 'Data' column
				if (data.Contains("GoldCost"))
				{
					level.GoldCost = data.Value<int>("GoldCost", i);
				}
				if (data.Contains("Seconds"))
				{
					level.UpgradeTime = data.Value<int>("Seconds", i);
				}
				if (data.Contains("GemCost"))
				{
					level.GemCost = data.Value<int>("GemCost", i);
				}
				if (data.Contains("WarchiefXP"))
				{
					level.WarchiefXP = data.Value<int>("WarchiefXP", i);
				}

				// get the data for the 'Requires' column
				if (requires.Contains("Upgrade"))
				{
					string upgradeName = requires.Value<string>("Upgrade", i);
					// Without a "Level" column the requirement falls back to 0, and the error
					// shows the 1-based level number, so row 0 is reported as level 1.
					int requiredLevel = 0;
					if (requires.Contains("Level"))
					{
						requiredLevel = requires.Value<int>("Level", i);
					}
					else
					{
						Log.Error("CSV", "Missing level requirement at level " + (i + 1));
					}
					// "WarchiefLevel" is a reserved name in the "Upgrade" column. For example,
					// Upgrade "WarchiefLevel" with Level 5 sets RequiresWarchiefLevel to 5 and
					// leaves RequiresUpgrade and RequiresLevel unset.
					if (upgradeName == "WarchiefLevel")
					{
						level.RequiresWarchiefLevel = requiredLevel;
					}
					else
					{
						level.RequiresUpgrade = upgradeName;
						level.RequiresLevel = requiredLevel;
					}
				}
				if (requires.Contains("Experience"))
				{
					level.RequiresXP = requires.Value<int>("Experience", i);
				}

				// Get the data for the 'Tutorial' column
				if (tutorial.Contains("SpeedUp"))
				{
					// instant speed up for tutorial
					level.FreeSpeedup = tutorial.Value<bool>("SpeedUp", i);
				}

				// Save all the data for the level
				rule.Levels.Add(level);
			}
		}
	}
}
