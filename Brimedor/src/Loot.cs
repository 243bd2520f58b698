/*
 * Looks up loot and shard-loot rules by name, logging an error and returning null when one is
 * absent, and derives fixed-loot levels and chest rarity from a found rule. The name-based
 * overloads go through Get, so a missing rule logs once and yields null or -1.
 */
using JetBrains.Annotations;
using TrollsModel.Rules;
using UnityEngine;

public class Loot : Singleton<Loot>
{
	public static LootRule Get(string lootName)
	{
		Rules.Loot.TryGetValue(lootName, out var value);
		if (value != null)
		{
			return value;
		}
		Log.Error("Rules", "LootRule '" + lootName + "' not found.");
		return null;
	}

	[CanBeNull]
	public static ShardLootRule GetShardLoot([NotNull] string shardLootName)
	{
		if (shardLootName == null)
		{
			throw new System.ArgumentNullException("shardLootName");
		}
		Rules.ShardLoot.TryGetValue(shardLootName, out var value);
		if (value != null)
		{
			return value;
		}
		Log.Error("Rules", "ShardLootRule '" + shardLootName + "' not found.");
		return null;
	}

	[CanBeNull]
	public static FixedLootLevelRule GetFixedLoot(string lootName, int level)
	{
		LootRule lootRule = Get(lootName);
		if (lootRule != null)
		{
			return GetFixedLoot(lootRule, level);
		}
		return null;
	}

	[CanBeNull]
	public static FixedLootLevelRule GetFixedLoot([NotNull] LootRule lootRule, int level)
	{
		if (lootRule == null)
		{
			throw new System.ArgumentNullException("lootRule");
		}
		var fixedLevels = lootRule.FixedLevels;
		if (fixedLevels == null || fixedLevels.Count == 0)
		{
			return null;
		}
		// Level is clamped into the list, so with 3 fixed levels, level -2 gives entry 0 and level
		// 7 gives entry 2.
		int index = Mathf.Clamp(level, 0, fixedLevels.Count - 1);
		return fixedLevels[index];
	}

	public static int GetChestRarity(string lootName)
	{
		LootRule lootRule = Get(lootName);
		if (lootRule == null)
		{
			return -1;
		}
		return GetChestRarity(lootRule);
	}

	public static int GetChestRarity([NotNull] LootRule lootRule)
	{
		if (lootRule == null)
		{
			throw new System.ArgumentNullException("lootRule");
		}
		// Rarity comes from the first table only; -1 means no rule or no tables.
		var tables = lootRule.Tables;
		if (tables == null || tables.Count == 0)
		{
			return -1;
		}
		return tables[0].Rarity;
	}
}
