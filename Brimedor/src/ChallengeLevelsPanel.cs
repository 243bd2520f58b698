/*
 * A dialog that lists the stages of the Challenge taken from the UI stack context when it opens.
 * Each open returns the previous entries to the pool. It then takes one pooled entry per stage,
 * sets its rule and index, and refreshes it.
 */
using UnityEngine;
using System.Collections.Generic;
using Brimedor;
using Polyglot;
using UnityEngine.UI;
using static Challenges;
using TrollsModel.Rules;

public class ChallengeLevelsPanel : StateDialogSingleton<ChallengeLevelsPanel>
{
	[SerializeField]
	LocalizedText title;

	[SerializeField]
	LocalizedText description;

	[SerializeField]
	GameObject entryPrefab;

	[SerializeField]
	Transform entryContent;

	Challenge context;
	readonly List<ChallengeLevelEntry> entries = new List<ChallengeLevelEntry>();

	protected override void Open()
	{
		// The context stored for this dialog's state must be a Challenge, or the cast throws.
		context = (Challenge)UIStack.Stack.GetContext(this.Scene.State);

		title.Key = context.NameLocalizationKey;
		description.Key = context.DescLocalizationKey;

		base.Open();

		UpdateList();
	}

	void UpdateList()
	{
		for (int i = 0; i < entries.Count; ++i)
		{
			var entry = entries[i];
			PoolService.Put(entryPrefab, entry.GameObject);
		}
		entries.Clear();

		var levels = context.Stages;
		for (int i = 0; i < levels.Count; ++i)
		{
			var level = levels[i];
			var entryObj = PoolService.Get(entryPrefab, entryContent);
			entryObj.SetActive(true);
			// Passing false to SetParent keeps the pooled object's local position, rotation and
			// scale instead of its world placement.
			entryObj.transform.SetParent(entryContent, false);
			var entry = entryObj.GetComponent<ChallengeLevelEntry>();

			entry.LevelRule = level;
			entry.LevelIndex = i;
			entry.UpdateLayout();

			entries.Add(entry);
		}
	}
}
