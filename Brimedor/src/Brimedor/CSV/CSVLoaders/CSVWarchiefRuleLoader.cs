/*
 * Replaces the Levels array of Rules.Warchief with one WarchiefLevelRule for each value in the
 * "Required.XP" column, in column order, and reports export loads as failed.
 */
using Brimedor.DataStructures;
using TrollsModel.Rules;
using UnityEngine;

namespace Brimedor.CSV.CSVLoaders
{
	/// <summary>
	/// Loads warchief level rules from csv into the game rules.
	/// </summary>
	public class CSVWarchiefRuleLoader : CSVGenericLoader
	{
		public CSVWarchiefRuleLoader()
		{
		}

		protected override CSVLoadEventArgs OnCSVExportLoad(ICSVTable table, string name)
		{
			return new CSVLoadEventArgs(CSVLoadEventArgs.LoadState.Failed, new[] { name });
		}

		private bool UpdateWarchiefRuleFromCSV(ICSVTable csv, string name)
		{
			var warchiefRules = Rules.Warchief;
			if (warchiefRules == null)
			{
				Log.Error("CSV", "Game Rules are null. Cancelling csv import...");
				return false;
			}

			var levelExp = csv.Values<int>("Required.XP", -1);
			int numLevelRules = levelExp.Count;
			var levelRules = new WarchiefLevelRule[numLevelRules];
			// The array is attached before it is filled, so the loop fills the array the rules
			// already hold. For example, XP values 0, 100, 250 give three levels, with Levels[2]
			// (level 3) needing 250; an empty column gives an empty array.
			warchiefRules.Levels = levelRules;

			// level i is level i+1
			for (int i = 0; i < numLevelRules; i++)
			{
				levelRules[i] = new WarchiefLevelRule()
				{
					RequiredExperience = levelExp[i],
				};
			}
			return true;
		}
	}
}
