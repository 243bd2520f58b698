using Brimedor.DataStructures;
using System;
using System.Collections.Generic;
using System.Text;
using TrollsModel.Rules;
using UnityEngine;

namespace Brimedor.CSV.CSVLoaders
{
	/// <summary>
	/// Loads power curve rules from csv into the game rules.
	/// </summary>
	public class CSVPowerCurveLoader : CSVGenericLoader
	{
		public CSVPowerCurveLoader()
		{
		}

		/// <summary>
		/// Loading from an exported table is not supported here, so this always reports failure for
		/// the given name.
		/// </summary>
		protected override CSVLoadEventArgs OnCSVExportLoad(ICSVTable table, string name)
		{
			return new CSVLoadEventArgs(CSVLoadEventArgs.LoadState.Failed, new[] { name });
		}

		/// <summary>
		/// Builds one power curve from the table and adds or replaces it in the rules under the
		/// table's name. Returns false only when the unit rules are null.
		/// </summary>
		private bool UpdatePowerCurvesFromCSV(ICSVTable csv, string name)
		{
			var unitRules = Rules.Units;
			if (unitRules == null)
			{
				Log.Error("CSV", "Game Rules are null. Cancelling csv import...");
				return false;
			}

			PowerCurveRule curveRule = new PowerCurveRule();
			curveRule.Name = csv.Name;
			curveRule.Durations = csv.Values<int>("Curves.Duration", -1);
			curveRule.Breaks = csv.Values<int>("Curves.Break", -1);
			curveRule.Waves = csv.Values<bool>("Curves.Wave", -1);
			curveRule.PowerLevelBudgets = new List<PowerLevelBudgetRule>();

			ICSVTable budgets = csv.Table("Curves");

			// make sure only the first enemy encounter in each curve is 'only a wave'
			bool alreadyWave = false;
			// Keeps only the first true entry of the wave flags. For flags [F, T, T, F, T] the
			// result is [F, T, F, F, F], because later wave entries are cleared.
			for (int i = 0; i < curveRule.Waves.Count; i++)
			{
				bool wave = curveRule.Waves[i];
				curveRule.Waves[i] = wave && !alreadyWave;
				// alreadyWave becomes true at the first wave entry and stays true.
				alreadyWave = alreadyWave || wave;
			}

			// populate budgets dictionary
			string[] keys = csv.TableKeys();
			Dictionary<int, List<int>> normalValues = new Dictionary<int, List<int>>();
			Dictionary<int, List<int>> specialValues = new Dictionary<int, List<int>>();
			for (int i = 0; i < keys.Length; i++)
			{
				string key = keys[i];
				// Keys such as "_T10" give power level 10. int.Parse throws on any other suffix,
				// and a repeated level makes Add throw.
				if (key.StartsWith("_T"))
				{
					int powerLevel = int.Parse(key.Substring(2));
					normalValues.Add(powerLevel, csv.Values<int>(key + ".Normal", -1));
					specialValues.Add(powerLevel, csv.Values<int>(key + ".Special", -1));
				}
			}

			// interpolate the levels between power levels 0, 10 and 20
			InterpolateBudget(normalValues, 0, 10, 1);
			// Power levels 0, 10 and 20 must all be present as "_T" tables, or the lookup in
			// InterpolateBudget throws.
			InterpolateBudget(normalValues, 10, 20, 1);
			InterpolateBudget(specialValues, 0, 10, 1);
			InterpolateBudget(specialValues, 10, 20, 1);


			// populate the rule's power level budget rules
			CreateBudget(curveRule, normalValues, specialValues);
			// add the curve to the rules
			Rules.PowerCurves.AddOrUpdate<string, PowerCurveRule>(curveRule.Name, curveRule);
			return true;
		}

		/// <summary>
		/// Adds budget entries in ascending power level order. Every level in normalValues must
		/// also be in specialValues.
		/// </summary>
		private static void CreateBudget(PowerCurveRule powerCurve, Dictionary<int, List<int>> normalValues, Dictionary<int, List<int>> specialValues)
		{
			List<int> powerlevels = new List<int>(normalValues.Keys);
			powerlevels.Sort();

			foreach (var pl in powerlevels)
			{
				PowerLevelBudgetRule plRule = new PowerLevelBudgetRule();
				plRule.PowerLevel = pl;
				plRule.Budgets = new Dictionary<BudgetType, List<int>>();
				plRule.Budgets.Add(BudgetType.Normal, normalValues[pl]);
				plRule.Budgets.Add(BudgetType.Special, specialValues[pl]);
				powerCurve.PowerLevelBudgets.Add(plRule);
			}
		}

		/// <summary>
		/// Populates a dictionary full of budgets between the two existing budgets at 'min' and 'max'.
		/// </summary>
		private void InterpolateBudget(Dictionary<int, List<int>> values, int min, int max, int step)
		{
			// For min 0, max 10 and step 1, this adds levels 1 to 9. Level 5 with budgets 100 and
			// 200 gives 100 + 100 * 0.5 = 150.
			List<int> minBudgets = values[min];
			List<int> maxBudgets = values[max];

			// If the counts differ, this logs an error and adds no intermediate levels, so only
			// the original levels remain.
			if (minBudgets.Count != maxBudgets.Count)
			{
				Log.Error("CSV", "Mismatch between minimum and maximum values in power curve budget at power level " + min + " -> " + max);
				return;
			}

			for (int power = min + step; power < max; power += step)
			{
				List<int> powerBudgets = new List<int>();
				StringBuilder tmp = new StringBuilder();
				float percentBetween = ((float)(power - min)) / (max - min);
				for (int i = 0; i < minBudgets.Count; i++)
				{
					int minAmount = minBudgets[i];
					int maxAmount = maxBudgets[i];
					float between = minAmount + (maxAmount - minAmount) * percentBetween;
					// The cast truncates toward zero, so 150.9 becomes 150.
					powerBudgets.Add((int)between);
					tmp.Append(between).Append(", ");
				}
				// Add throws if the table already defines an intermediate level, for example
				// "_T5".
				values.Add(power, powerBudgets);
			}
		}
	}
}
