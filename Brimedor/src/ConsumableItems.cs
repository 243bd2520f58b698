/*
 * Keeps a static map from database id to ConsumableItem, filled lazily by Get from the rules and
 * updated by UpdateFromDb, which raises ItemChanged only when an amount really changes. The
 * experience helpers use that map, or the rules alone, to turn experience into potions and potions
 * into experience. Spend sends a request but does not change the local amount.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using TrollsModel.Rules;
using UnityEngine;

public class ConsumableItems : Singleton<ConsumableItems>
{
	private static readonly Dictionary<int, ConsumableItem> IdToItemMap = new Dictionary<int, ConsumableItem>();

	public static event Action<ConsumableItem, int> ItemChanged;

	public static IEnumerable<ConsumableItem> AvailableAddExperienceItems => IdToItemMap.Values.Where((ConsumableItem item) => item.Amount > 0 && item.Rule.Type == ConsumableItemType.AddExperience);

	public static void ConvertExperienceToConsumableItems(int experience, out int itemCount, out ConsumableItemRule consumableItemRule)
	{
		// Needs at least one AddExperience rule, since list[0] is read unconditionally; it picks
		// the largest potion not exceeding experience, falling back to the smallest.
		List<ConsumableItemRule> list = Rules.ConsumableItems.Values.Where((ConsumableItemRule rule) => rule.Type == ConsumableItemType.AddExperience).OrderBy((ConsumableItemRule rule) => rule.ExperienceAmount).ToList();
		consumableItemRule = list[0];
		for (int i = 1; i < list.Count; i++)
		{
			ConsumableItemRule candidateRule = list[i];
			if (candidateRule.ExperienceAmount > experience)
			{
				break;
			}
			consumableItemRule = candidateRule;
		}
		// Example: potions of 100 and 500, experience 1200 picks 500 and rounds 2.4 to 2;
		// experience 40 picks 100, rounds 0.4 to 0, then is raised to 1.
		itemCount = Mathf.RoundToInt((float)experience / consumableItemRule.ExperienceAmount);
		if (itemCount < 1)
		{
			itemCount = 1;
		}
	}

	/// <summary>
	/// Sums amount times experience over AddExperience items, e.g. 3 of 100 and 2 of 500 gives
	/// 1300; items never fetched through Get are absent and add nothing.
	/// </summary>
	public static int GetTotalXpInPotions()
	{
		int totalXp = 0;
		foreach (KeyValuePair<int, ConsumableItem> item in IdToItemMap)
		{
			if (item.Value == null)
			{
				continue;
			}
			if (item.Value.Rule.Type != ConsumableItemType.AddExperience)
			{
				continue;
			}
			totalXp += item.Value.Rule.ExperienceAmount * item.Value.Amount;
		}
		return totalXp;
	}

	public static bool CanLevelUpWithoutReachingMax(int xpTillNextLevel, int xpTillMaxed)
	{
		int experience = 0;
		List<ConsumableItem> list = new List<ConsumableItem>();
		foreach (KeyValuePair<int, ConsumableItem> item in IdToItemMap)
		{
			if (item.Value == null)
			{
				continue;
			}
			if (item.Value.Rule.Type != ConsumableItemType.AddExperience)
			{
				continue;
			}
			if (item.Value.Amount > 0)
			{
				list.Add(item.Value);
			}
		}
		if (list.IsNullOrEmpty())
		{
			return false;
		}
		// Walks the list from its end, adding one potion at a time while the total stays strictly
		// below xpTillMaxed; the order follows dictionary enumeration, not potion size.
		for (int index = list.Count - 1; index >= 0; index--)
		{
			for (int i = 0; i < list[index].Amount; i++)
			{
				if (experience + list[index].Rule.ExperienceAmount < xpTillMaxed)
				{
					experience += list[index].Rule.ExperienceAmount;
					continue;
				}
				// Only ends this item's loop, so a smaller later potion may still fit; e.g.
				// xpTillMaxed 1000 with two 500s adds one, since the second would reach 1000.
				break;
			}
		}
		return experience >= xpTillNextLevel;
	}

	public static void UpdateFromDb(List<DbConsumableItem> consumableItems)
	{
		foreach (DbConsumableItem consumableItem in consumableItems)
		{
			UpdateItemAmount(consumableItem._id, consumableItem.Amount);
		}
	}

	public static ConsumableItem Get(int consumableItemId)
	{
		if (IdToItemMap.TryGetValue(consumableItemId, out var value))
		{
			return value;
		}
		// Unknown ids are looked up in the rules; a found rule is cached with amount 0, while an
		// unknown id is logged, not cached, and searched again on every call.
		ConsumableItemRule consumableItemRule = Rules.ConsumableItems.Values.FirstOrDefault((ConsumableItemRule rule) => rule.DbId == consumableItemId);
		if (consumableItemRule == null)
		{
			Log.ErrorNullRef("ConsumableItems", "ItemRule[" + consumableItemId + "]");
			return null;
		}
		value = new ConsumableItem(consumableItemRule);
		IdToItemMap[consumableItemId] = value;
		return value;
	}

	public static void Spend([NotNull] ConsumableItem consumableItem, int amount, UpgradeId upgradeId)
	{
		if (consumableItem == null)
		{
			throw new ArgumentNullException("consumableItem");
		}
		if (amount <= 0)
		{
			throw new ArgumentOutOfRangeException("amount");
		}
		LoginServer.Execute("ConsumableItems/Spend", new ConsumeItemRequest(consumableItem.Rule.DbId, amount)
		{
			UpgradeId = upgradeId
		}, consumableItem.ItemSpentResponse);
	}

	private static void UpdateItemAmount(int consumableItemId, int amount)
	{
		ConsumableItem consumableItem = Get(consumableItemId);
		if (consumableItem == null)
		{
			Log.Error("ConsumableItems", "ConsumableItem " + consumableItemId + " not found.");
		}
		else
		{
			// Returning early keeps ItemChanged for real changes only; a newly created item starts
			// at 0, so a server amount of 0 raises nothing.
			if (consumableItem.Amount == amount)
			{
				return;
			}
			consumableItem.Amount = amount;
			if (ConsumableItems.ItemChanged != null)
			{
				ConsumableItems.ItemChanged(consumableItem, amount);
			}
		}
	}
}
