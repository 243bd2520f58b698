/*
 * Holds the client-side view of the player's loot queue. UpdateFromDb rebuilds two static chest
 * lists from the first queued loot entry and raises ChestsChanged, and the remaining members read
 * counts and flags from that same entry. Open, PurchaseOpens and WatchAdForOpens only send server
 * commands and leave local state as it is. CloseCurrent clears local state before sending its
 * command. All state is static and shared, so the Singleton instance itself holds none of it.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Brimedor.Db;
using TrollsModel.Rules;
using UnityEngine;

public class Chests : Singleton<Chests>
{
	private static readonly List<Chest> ChestList = new List<Chest>();

	private static readonly List<Chest> FixedChestList = new List<Chest>();

	public static event Action ChestsChanged;

	public static int LootQueueCount { get; private set; }

	[CanBeNull]
	private static DbLoot FirstLootEntry { get; set; }

	/// <summary>
	/// Clears both lists first, so a null or empty queue leaves no chests and a zero count. Only
	/// entry 0 becomes chests; later entries only add to LootQueueCount.
	/// </summary>
	public static void UpdateFromDb([CanBeNull] List<DbLoot> dbLootQueue)
	{
		ChestList.Clear();
		FixedChestList.Clear();
		if (dbLootQueue == null || dbLootQueue.Count == 0)
		{
			LootQueueCount = 0;
			FirstLootEntry = null;
		}
		else
		{
			LootQueueCount = dbLootQueue.Count;
			FirstLootEntry = dbLootQueue[0];
		}
		if (FirstLootEntry != null)
		{
			// Invalid fixed chests are logged and skipped while the valid ones still load.
			foreach (DbChest fixedChest in FirstLootEntry.FixedChests)
			{
				if (!fixedChest.Valid)
				{
					Log.Error("Chests", "Invalid chest content: " + RestTools.ToJson(fixedChest));
				}
				else
				{
					FixedChestList.Add(new Chest(fixedChest, FirstLootEntry.Source));
				}
			}
			foreach (DbChest chest in FirstLootEntry.Chests)
			{
				// One invalid regular chest discards the whole entry: the list is cleared,
				// FirstLootEntry becomes null so later getters report zero, and the server is told
				// to close it, while LootQueueCount and the loaded fixed chests are kept.
				if (!chest.Valid)
				{
					Log.Error("Chests", "Invalid chest content: " + RestTools.ToJson(chest));
					ChestList.Clear();
					FirstLootEntry = null;
					LoginServer.Execute("Loot/CloseChest");
					break;
				}
				ChestList.Add(new Chest(chest, FirstLootEntry.Source));
			}
		}
		// Raised on every call, including after empty input or a rejected entry.
		if (Chests.ChestsChanged != null)
		{
			Chests.ChestsChanged();
		}
	}

	/// <summary>
	/// Based on the queue count, not ChestList, so after a rejected entry this can be false while
	/// ChestCount is 0.
	/// </summary>
	public static bool Empty => LootQueueCount == 0;

	public static int ChestRarityCount(int rarity)
	{
		// A missing entry or an out-of-range rarity yields 0 instead of throwing.
		if (FirstLootEntry == null || rarity < 0 || rarity >= FirstLootEntry.ChestRarityCounts.Count)
		{
			return 0;
		}
		return FirstLootEntry.ChestRarityCounts[rarity];
	}

	public static int ChestCount => ChestList.Count;

	public static int ChestsAvailable
	{
		get
		{
			if (FirstLootEntry == null)
			{
				return 0;
			}
			// Capped by the chests actually present, e.g. 5 available with 3 chests gives 3.
			return Mathf.Min(FirstLootEntry.ChestsAvailable, FirstLootEntry.Chests.Count);
		}
	}

	/// <summary>
	/// Floored at zero, e.g. 3 available and 4 opened gives 0, not -1.
	/// </summary>
	public static int ChestsRemaining => Mathf.Max(ChestsAvailable - ChestsOpened, 0);

	private static int ChestsOpened
	{
		get
		{
			if (FirstLootEntry == null)
			{
				return 0;
			}
			return FirstLootEntry.ChestsOpened;
		}
	}

	public static int GraphicId
	{
		get
		{
			// With no entry LootRuleName is "None", so the rule lookup decides; a missing rule or
			// one without tables gives 0, otherwise the first table's graphic is used.
			if (string.IsNullOrEmpty(LootRuleName))
			{
				return 0;
			}
			LootRule lootRule = Rules.Loot.TryGetValue(LootRuleName);
			if (lootRule == null || lootRule.Tables.IsNullOrEmpty())
			{
				return 0;
			}
			return lootRule.Tables[0].GraphicId;
		}
	}

	public static int BaseRarity => 0;

	public static string LootRuleName => FirstLootEntry?.LootRuleName ?? "None";

	public static int ChestGemCost => Rules.Settings.ExtraChestOpensGemCost;

	public static bool HasBoughtChests
	{
		get
		{
			if (FirstLootEntry != null)
			{
				return FirstLootEntry.ExtraOpensPurchased;
			}
			return false;
		}
	}

	public static LootSourceType CurrentSource => FirstLootEntry?.Source ?? default(LootSourceType);

	public static bool HasSeenAd
	{
		get
		{
			if (FirstLootEntry != null)
			{
				return FirstLootEntry.ExtraOpensAdWatched;
			}
			return false;
		}
	}

	public static List<Chest> FixedChests => FixedChestList;

	public static Chest Get(int chestIndex)
	{
		// Throws ArgumentOutOfRangeException here, while Open throws IndexOutOfRangeException for
		// the same bad index.
		if (chestIndex < 0 || chestIndex >= ChestList.Count)
		{
			throw new ArgumentOutOfRangeException("chestIndex[" + chestIndex + "] (max " + (ChestList.Count - 1) + ")");
		}
		return ChestList[chestIndex];
	}

	public static void Open(int chestIndex)
	{
		if (chestIndex < 0 || chestIndex >= ChestList.Count)
		{
			throw new IndexOutOfRangeException("chestIndex[" + chestIndex + "]");
		}
		// Already-opened chests send nothing; Opened is not changed here, so it only changes when
		// UpdateFromDb receives new data.
		if (!ChestList[chestIndex].Opened)
		{
			OpenChestRequest message = new OpenChestRequest
			{
				ChestIndexes = new List<int>
				{
					chestIndex
				}
			};
			LoginServer.Execute("Loot/OpenChests", message, null);
		}
	}

	public static void CloseCurrent()
	{
		// Refuses while opens remain, logging an error instead of clearing state or sending the
		// close command.
		if (ChestsRemaining > 0)
		{
			Log.Error("Chests", "Cannot close loot when chests are still available.");
		}
		else
		{
			ChestList.Clear();
			FixedChestList.Clear();
			LootQueueCount = 0;
			FirstLootEntry = null;
			LoginServer.Execute("Loot/CloseChest");
		}
	}

	public static void PurchaseOpens()
	{
		LoginServer.Execute("Loot/PurchaseOpens");
	}

	public static void WatchAdForOpens()
	{
		LoginServer.Execute("Loot/WatchAdForOpens");
		// After the request, also collects the "RewardedAd" server timer.
		Singleton<ServerTimers>.Instance.Collect("RewardedAd");
	}

	public static void Debug_CheckDbLootData()
	{
	}
}
