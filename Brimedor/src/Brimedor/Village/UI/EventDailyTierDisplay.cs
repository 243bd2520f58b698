/*
 * Shows one tier of a daily event panel: a button, highlight and disabled overlays, a "LEVEL_X"
 * title and a row of reward icons. The full Setup stores the tier's loot data and flags, and the
 * nested RewardDisplay rebuilds the icons from one fixed loot level. OnSelect reports the tier
 * index to the parent panel, and CloneFrom copies another tier's stored data without its
 * highlight.
 */
using System.Collections.Generic;
using Polyglot;
using TrollsModel.Rules;
using UnityEngine;
using UnityEngine.UI;

namespace Brimedor.Village.UI
{
	public class EventDailyTierDisplay : MonoBehaviour
	{
		/// <summary>
		/// Owns reward icons cloned from a prefab into a container; Reset runs first on every
		/// rebuild, so the old icons are destroyed.
		/// </summary>
		[System.Serializable]
		public class RewardDisplay
		{
			public RewardIconDisplay prefab;
			public Transform container;

			private List<Transform> entries;


			public void Reset()
			{
				// The prefab itself stays hidden; each clone below is activated explicitly.
				prefab.gameObject.SetActive(false);
				if (entries != null && entries.Count > 0)
				{
					for (int i = 0; i < entries.Count; i++)
					{
						Destroy(entries[i].gameObject);
					}
				}
				entries = new List<Transform>();
			}


			public void Setup(LootRule loot, ShardLootRule shards, int lootLevel)
			{
				Reset();

				if (loot == null)
				{
					Log.Error("LootRule", "LootRule is null");
					return;
				}

				if (loot.FixedLevels == null)
				{
					Log.Error("LootRule", "LootRule '" + loot.Name + "' does not have any 'FixedLevels'");
					return;
				}

				// lootLevel counts from 1 and is clamped to the last fixed level: with 3 levels,
				// lootLevel 1 reads index 0 and lootLevel 5 reads index 2.
				FixedLootLevelRule fixedLootLevelRule = loot.FixedLevels[Mathf.Min(lootLevel - 1, loot.FixedLevels.Count - 1)];
				for (int i = 0; i < fixedLootLevelRule.ContentList.Count; i++)
				{
					LootContentRule lootContentRule = fixedLootLevelRule.ContentList[i];

					// A shard content adds one icon per shard weight, and every one of them is
					// labeled with the same MinAmount.
					if (lootContentRule.Type == LootContentType.Shards)
					{
						foreach (var weight in shards.Weights)
						{
							var rewardIconDisplay = Instantiate(prefab, container);
							var shardIcon = ShardSpriteRegistry.FindByName(weight.UpgradeName).Sprite;
							rewardIconDisplay.SetValues(shardIcon, lootContentRule.MinAmount.ToString(), false, false, Color.white);
							rewardIconDisplay.gameObject.SetActive(true);
							entries.Add(rewardIconDisplay.transform);
						}
					}
					else if (lootContentRule.Type == LootContentType.Experience)
					{
						var rewardIconDisplay = Instantiate(prefab, container);
						int value;
						ConsumableItemRule consumableRule;
						// Experience is shown as converted consumable items, with the sprite named
						// after the type plus the item's DbId.
						ConsumableItems.ConvertExperienceToConsumableItems(lootContentRule.MinAmount, out value, out consumableRule);
						var icon = RewardSpriteRegistry.FindByName(lootContentRule.Type.ToString() + consumableRule.DbId).Sprite;
						rewardIconDisplay.SetValues(icon, value.ToString(), false, false, Color.white);
						rewardIconDisplay.gameObject.SetActive(true);
						entries.Add(rewardIconDisplay.transform);
					}
					else
					{
						var rewardIconDisplay = Instantiate(prefab, container);
						// Any other type finds its sprite by the content type's name.
						var icon = RewardSpriteRegistry.FindByName(lootContentRule.Type.ToString()).Sprite;
						rewardIconDisplay.SetValues(icon, lootContentRule.MinAmount.ToString(), false, false, Color.white);
						rewardIconDisplay.gameObject.SetActive(true);
						entries.Add(rewardIconDisplay.transform);
					}
				}
			}
		}

		public Button button;
		public GameObject highlighted;
		public GameObject disabled;
		public LocalizedText nameDisplay;
		public RewardDisplay rewardDisplay;

		private EventDailyPanel parentPanel;
		private int levelindex;
		private bool interact;

		public LootRule LootRule
		{
			get; private set;
		}

		public int lootLevel
		{
			get; private set;
		}

		public ShardLootRule ShardLootRule
		{
			get; private set;
		}

		public void Setup(EventDailyPanel parent)
		{
			parentPanel = parent;
			// The short Setup empties the tier: index -1, a blank title and no reward icons.
			levelindex = -1;
			if (nameDisplay != null)
			{
				nameDisplay.Key = string.Empty;
			}
			rewardDisplay.Reset();
		}

		public void Setup(EventDailyPanel parent, int index, LootRule lootLevelRule, int lootLevel, ShardLootRule shardLootRule, bool interactable, bool selected)
		{
			parentPanel = parent;
			levelindex = index;
			interact = interactable;
			LootRule = lootLevelRule;
			this.lootLevel = lootLevel;
			ShardLootRule = shardLootRule;

			if (button != null)
			{
				button.interactable = interactable;
			}

			if (highlighted != null)
			{
				highlighted.SetActive(selected);
			}

			if (disabled != null)
			{
				disabled.SetActive(!interactable);
			}

			if (nameDisplay != null)
			{
				nameDisplay.Key = "LEVEL_X";
				// Levels are numbered from 1, so index 0 is shown as level 1.
				nameDisplay.SetParameter(index + 1);
			}
			rewardDisplay.Setup(LootRule, ShardLootRule, lootLevel);
		}

		public void CloneFrom(EventDailyTierDisplay source)
		{
			// Copies the stored tier data, but the clone always starts unhighlighted.
			Setup(source.parentPanel, source.levelindex, source.LootRule, source.lootLevel, source.ShardLootRule, source.interact, false);
		}

		public void OnSelect()
		{
			// A tier with no parent panel ignores clicks.
			if (parentPanel == null)
			{
				return;
			}

			parentPanel.Select(levelindex);
		}

		public void Toggle(bool value)
		{
			if (highlighted != null)
			{
				highlighted.SetActive(value);
			}
		}
	}
}
