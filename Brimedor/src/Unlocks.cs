/*
 * Keeps a static list of the unlocks the player holds, grows it from database ids, and notifies
 * listeners of each newly added unlock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using TrollsModel.Rules;
using UnityEngine.Events;

public class Unlocks : Singleton<Unlocks>
{
	public static event Action<Unlock> Unlocked;
	public static readonly List<Unlock> CurrentUnlocks = new List<Unlock>();

	public static IEnumerable<Unlock> Find(UnlockRule.UnlockType type)
	{
		return CurrentUnlocks.Where(unlock => unlock.Rule.Type == type);
	}

	public static void UpdateFromDb(List<int> unlockDbIds)
	{
		if(unlockDbIds == null)
		{
			return;
		}

		for(int index = 0; index < unlockDbIds.Count; index++)
		{
			int dbId = unlockDbIds[index];
			// Ids already held are skipped, so repeated calls raise Unlocked only once per unlock.
			Unlock unlock = CurrentUnlocks.FindFirstOrDefault(entry => entry.Rule.DbId == dbId);
			if(unlock != null)
			{
				continue;
			}
			// If no rule has this id, the id is skipped.
			UnlockRule rule = Rules.Unlocks.Values.FirstOrDefault(entry => entry.DbId == dbId);
			if(rule == null)
			{
				continue;
			}
			unlock = new Unlock(rule);
			CurrentUnlocks.Add(unlock);

			if(Unlocked != null)
			{
				Unlocked.Invoke(unlock);
			}
		}

		// The list is re-sorted by ordinal rule name after each update, so Find yields results in
		// that order.
		CurrentUnlocks.Sort((a, b) =>
		{
			return string.Compare(a.Rule.Name, b.Rule.Name, StringComparison.Ordinal);
		});
	}
}
