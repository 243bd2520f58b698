/*
 * Splits a budget across a tree of BudgetSelectionGroupRule nodes by random selection. A node with
 * a selection becomes one BudgetItem that holds the whole budget it received. Otherwise its
 * children are picked from three lists: one weighted single pick, independent chance picks, and a
 * number of unique weighted picks. Their budget weights may get random extra weight, and each
 * child then recursively receives a share proportional to its weight. All resulting items are
 * appended to one shared selection list.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using TrollsModel.Rules;
[System.Serializable]
public class BudgetSelectionGroup
{

	readonly BudgetSelectionGroupRule rule;

	public BudgetSelectionGroup(BudgetSelectionGroupRule rule)
	{
		this.rule = rule;
	}

	/// <summary>
	/// Pairs a picked rule with its own copy of BudgetWeight, so the random additions change only
	/// this entry and not the rule.
	/// </summary>
	private class BudgetWeightEntry
	{
		public readonly BudgetSelectionGroupRule Rule;
		public float BudgetWeight;

		public BudgetWeightEntry(BudgetSelectionGroupRule rule)
		{
			Rule = rule;
			BudgetWeight = rule.BudgetWeight;
		}
	}

	static void SelectSingleWeightedEntry(List<BudgetSelectionGroupRule> group, IList<BudgetWeightEntry> children)
	{
		if(group == null)
			return;

		var candidates = group.Where(x => x.ChanceWeight > 0f).ToList();
		if(candidates.Count == 0)
			return;

		float totalWeight = candidates.Sum(x => x.ChanceWeight);
		// Roulette-wheel pick: the loop subtracts each ChanceWeight until the remainder fits one
		// candidate. Example: with weights 1 and 3, a roll of 2.5 skips the first (2.5 > 1),
		// leaving 1.5, which picks the second.
		float weight = Random.Range(0, totalWeight);

		foreach(BudgetSelectionGroupRule entry in candidates)
		{
			if(weight <= entry.ChanceWeight)
			{
				children.Add(new BudgetWeightEntry(entry));
				break;
			}
			else
			{
				weight -= entry.ChanceWeight;
			}
		}
	}

	static void SelectUniqueEntries(List<BudgetSelectionGroupRule> group, int count, IList<BudgetWeightEntry> children)
	{
		if(group == null)
			return;

		if(count == 0)
			return;

		var candidates = group.Where(x => x.ChanceWeight > 0f).ToList();
		if(candidates.Count == 0)
			return;

		// Asking for more unique picks than there are candidates takes every candidate.
		if(candidates.Count < count)
			count = candidates.Count;

		for(int i = 0; i < count; ++i)
		{
			float weight = candidates.Sum(x => x.ChanceWeight);
			float randomWeight = Random.Range(0, weight);

			for(int j = 0; j < candidates.Count; ++j)
			{
				BudgetSelectionGroupRule entry = candidates[j];
				if(randomWeight <= entry.ChanceWeight)
				{
					children.Add(new BudgetWeightEntry(entry));
					// Removing the picked candidate keeps it from being chosen twice. The next
					// round sums the total again over the remaining candidates.
					candidates.RemoveAt(j);
					break;
				}
				else
				{
					randomWeight -= entry.ChanceWeight;
				}
			}
		}
	}

	static void SelectMultipleEntries(List<BudgetSelectionGroupRule> group, IList<BudgetWeightEntry> children)
	{
		if(group == null)
			return;

		group.ForEach(x => {
			// Each entry is kept independently with probability Chance, so any number of entries
			// may be picked, including none.
			if(Random.value <= x.Chance)
				children.Add(new BudgetWeightEntry(x));
		});
	}

	/// <summary>
	/// Adds randomWeight in total across the children, split by random fractions, and returns the
	/// summed weights. Example: weights 1 and 1, randomWeight 2, and rolls 0.2 and 0.6 add 0.5 and
	/// 1.5. That gives weights 1.5 and 2.5 and a total of 4.
	/// </summary>
	static float RandomizeBudgetWeights(float randomWeight, IList<BudgetWeightEntry> children)
	{
		if(randomWeight <= 0f)
		{
			return children.Sum(x => x.BudgetWeight);
		}

		float totalRand = 0;
		float[] childRand = new float[children.Count];
		for(int i = 0; i < children.Count; ++i)
		{
			childRand[i] = Random.value;
			totalRand += childRand[i];
		}

		float totalWeight = 0;
		for(int i = 0; i < children.Count; ++i)
		{
			children[i].BudgetWeight += (randomWeight * childRand[i] / totalRand);
			totalWeight += children[i].BudgetWeight;
		}

		return totalWeight;
	}

	public List<BudgetItem> SelectEntries(float totalBudget)
	{
		var selection = new List<BudgetItem>();
		SelectEntries(rule, totalBudget, ref selection);
		return selection;
	}

	/// <summary>
	/// Recursion stops at a node with HasSelection, which takes the whole budget given to it. A
	/// node with neither a selection nor child nodes adds nothing.
	/// </summary>
	public static void SelectEntries(BudgetSelectionGroupRule rule, float totalBudget, ref List<BudgetItem> selection)
	{
		if(rule.HasSelection)
		{
			selection.Add(new BudgetItem { Budget = totalBudget, Item = rule.Select });

			return;
		}
		if(!rule.HasChildNodes)
			return;

		var children = new List<BudgetWeightEntry>();

		SelectSingleWeightedEntry(rule.Single, children);

		SelectMultipleEntries(rule.Multiple, children);

		SelectUniqueEntries(rule.Unique, rule.UniqueCount, children);

		float weight = RandomizeBudgetWeights(rule.RandomChildBudgetWeight, children);

		foreach(BudgetWeightEntry entry in children)
		{
			// Children without a positive weight get no share and are not visited.
			if(entry.BudgetWeight <= 0)
				continue;

			// Example: a budget of 100 with children weighted 1 and 3 (total 4) gives shares of 25
			// and 75.
			float budget = totalBudget * entry.BudgetWeight / weight;

			SelectEntries(entry.Rule, budget, ref selection);
		}
	}
}
