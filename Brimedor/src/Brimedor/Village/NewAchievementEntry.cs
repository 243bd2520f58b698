/*
 * Shows one achievement row in the village. UpdateLayout hides the row unless the achievement is
 * available and not completed, fills in the title, progress, icon and description, and rebuilds
 * the reward icons. SetupRewards destroys the previous icons, then adds one icon for each fixed
 * loot content with a positive amount, one for a chest whose rarity resolves, and one for an
 * unlock name. Collecting goes through the Achievements singleton with Collect as the callback.
 * Collect shows the reward panel when fixed chests are pending and refreshes the row half a second
 * later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TrollsModel.Rules;
using Polyglot;
using UnityEngine;
using UnityEngine.UI;

namespace Brimedor.Village
{
	/// <summary>
	/// Holds the achievement an entry renders; UpdateLayout and SetupRewards both return early when
	/// it is null.
	/// </summary>
	public class BaseAchievementEntry : BehaviourExt
	{
		public Achievements.Achievement Achievement { get; set; }
	}

	public class NewAchievementEntry : BaseAchievementEntry
	{
		[SerializeField]
		private LocalizedText title;

		[SerializeField]
		private LocalizedText progress;

		[SerializeField]
		private LocalizedText description;

		public RewardIconDisplay rewardEntryPrefeb;

		public Transform rewardEntryParent;

		[SerializeField]
		private Image onActiveColorPanel;

		[SerializeField]
		private Image achievementIcon;

		[SerializeField]
		private Button goButton;

		[SerializeField]
		private Button collectButton;

		/// <summary>
		/// Icons made by the last SetupRewards; each one is destroyed and the list replaced on the
		/// next call.
		/// </summary>
		public List<RewardIconDisplay> rewards;

		/// <summary>
		/// Chest sprites for rarities 0, 1 and 2; WoodChest is also used for any other rarity.
		/// </summary>
		public UnityEngine.Sprite WoodChest;
		public UnityEngine.Sprite GoldChest;
		public UnityEngine.Sprite EpicChest;

		public Button CollectButton
		{
			get
			{
				return collectButton;
			}

			set
			{
				collectButton = value;
			}
		}

		public void UpdateLayout()
		{
			// With no achievement, the row is left as it is and only a warning is logged.
			if (Achievement == null)
			{
				Log.WarnNullRef("Achievements", "AchievementStatus", this);
				return;
			}

			// Completed or unavailable achievements deactivate the row, but the fields below are
			// still filled.
			gameObject.SetActive(!Achievement.Completed && Achievement.IsAvailable);

			// Collectable drives both the highlight panel and the collect button, while the go
			// button is always hidden.
			var collectable = Achievement.Collectable;

			onActiveColorPanel.enabled = collectable;
			goButton.gameObject.SetActive(false);
			collectButton.gameObject.SetActive(collectable);

			title.Key = Achievement.NameLocalizationKey;
			// The progress key is built as text, for example "Progress: 3 / 10" from Progress 3
			// and Count 10.
			progress.Key = "Progress: " + Achievement.Progress + " / " + Achievement.Count;

			var icon = AchievementSpriteRegistry.FindByName(Achievement.AchievementRule.IconName);
			// If no sprite is registered for the icon name, the image keeps whatever sprite it
			// already had.
			if (icon != null)
			{
				achievementIcon.sprite = icon.Sprite;
			}

			// A MinLevel above 1 is passed as an extra description parameter; otherwise only Count
			// is passed.
			if (Achievement.MinLevel > 1)
			{
				description.UpdateLayout(Achievement.DescLocalizationKey, Achievement.Count, Achievement.MinLevel);
			}
			else
			{
				description.UpdateLayout(Achievement.DescLocalizationKey, Achievement.Count);
			}
			SetupRewards();
		}

		private void SetupRewards()
		{
			// Old icons are deactivated before Destroy because Unity destroys objects only at the
			// end of the frame, so this removes them from the layout at once.
			if(!rewards.IsNullOrEmpty())
			{ 
				foreach (var reward in rewards) {
					reward.gameObject.SetActive(false);
					Destroy(reward.gameObject);
				}
			}

			rewards.Clear();
			rewards = new List<RewardIconDisplay>();

			if (Achievement == null)
			{
				Log.Error("Achievements", "AchievementEntry.SetupRewards(): Achievement is null. Returning");
				return;
			}


			// The current level rule supplies the loot name, the shard loot and the unlock;
			// without it no rewards are shown.
			var achievementlevel = Achievement.CurrentLevelRule;
			if (achievementlevel == null)
			{
				return;
			}

			var lootName = achievementlevel.Loot;
			if (string.IsNullOrEmpty(lootName))
			{
				Log.Error("Achievements", Achievement.Name + "(" + Achievement.CurrentLevel + ").Loot is null.");
				return;
			}

			var lootRule = Loot.Get(lootName);
			if (lootRule == null)
			{
				return;
			}

			// The fixed loot is chosen by CollectedLevel, even though the loot name comes from the
			// current level rule.
			var collectedLevel = Achievement.CollectedLevel;
			var fixedLootRule = Loot.GetFixedLoot(lootName, collectedLevel);
			if (fixedLootRule == null)
			{
				Log.Error("Achievement", "fixedLootRule for " + lootName + " is NULL. Returning");
				return;
			}

			if (fixedLootRule.ContentList != null)
			{
				foreach (var content in fixedLootRule.ContentList)
				{
					// Only MinAmount is shown, and contents with a zero or negative amount get no
					// icon.
					var amount = content.MinAmount;
					if (amount <= 0)
					{
						continue;
					}

					// Gems, Gold, Supply and warchief XP use a reward sprite looked up by a fixed
					// name; None and any other type add nothing.
					switch (content.Type)
					{
						case TrollsModel.Rules.LootContentType.Gems:
							var rewardIconDisplayGem = Instantiate<RewardIconDisplay>(rewardEntryPrefeb, rewardEntryParent);
							var namedSpriteGem = RewardSpriteRegistry.FindByName("Gems");

							rewardIconDisplayGem.SetValues(namedSpriteGem.Sprite, "x" + amount, false, false, namedSpriteGem.Color);
							rewardIconDisplayGem.gameObject.SetActive(true);
							rewards.Add(rewardIconDisplayGem);
							break;

						case TrollsModel.Rules.LootContentType.Gold:
							var rewardIconDisplayGold = Instantiate<RewardIconDisplay>(rewardEntryPrefeb, rewardEntryParent);
							var namedSpriteGold = RewardSpriteRegistry.FindByName("Gold");

							rewardIconDisplayGold.SetValues(namedSpriteGold.Sprite, "x" + amount, false, false, namedSpriteGold.Color);
							rewardIconDisplayGold.gameObject.SetActive(true);
							rewards.Add(rewardIconDisplayGold);
							break;

						case TrollsModel.Rules.LootContentType.Supply:
							var rewardIconDisplaySupply = Instantiate<RewardIconDisplay>(rewardEntryPrefeb, rewardEntryParent);
							var namedSpriteSupply = RewardSpriteRegistry.FindByName("Supply");

							rewardIconDisplaySupply.SetValues(namedSpriteSupply.Sprite, "x" + amount, false, false, namedSpriteSupply.Color);
							rewardIconDisplaySupply.gameObject.SetActive(true);
							rewards.Add(rewardIconDisplaySupply);
							break;

						case TrollsModel.Rules.LootContentType.Experience:
							var rewardIconDisplayXp = Instantiate<RewardIconDisplay>(rewardEntryPrefeb, rewardEntryParent);
							int xpAmount;
							TrollsModel.Rules.ConsumableItemRule consumeableItem;
							// Experience is first converted to a consumable item. The sprite is
							// "Experience" plus the item's DbId, and the label shows the converted
							// amount, not the raw one.
							ConsumableItems.ConvertExperienceToConsumableItems(amount, out xpAmount, out consumeableItem);
							var namedSpriteXp = RewardSpriteRegistry.FindByName("Experience" + consumeableItem.DbId);

							rewardIconDisplayXp.SetValues(namedSpriteXp.Sprite, "x" + xpAmount, false, false, namedSpriteXp.Color);
							rewardIconDisplayXp.gameObject.SetActive(true);
							rewards.Add(rewardIconDisplayXp);
							break;

						case TrollsModel.Rules.LootContentType.Shards:
							var rewardIconDisplayShard = Instantiate<RewardIconDisplay>(rewardEntryPrefeb, rewardEntryParent);

							// Only the first weight of the level's shard loot decides the shard
							// icon.
							var shardLootRule = Loot.GetShardLoot(achievementlevel.ShardLoot);
							var shardName = shardLootRule.Weights[0].UpgradeName;
							var namedSpriteShard = ShardSpriteRegistry.FindByName(shardName);

							rewardIconDisplayShard.SetValues(namedSpriteShard.Sprite, "x" + amount, false, false, namedSpriteShard.Color);
							rewardIconDisplayShard.gameObject.SetActive(true);
							rewards.Add(rewardIconDisplayShard);
							break;

						case TrollsModel.Rules.LootContentType.WarchiefExperience:
							var rewardIconDisplayWarchief = Instantiate<RewardIconDisplay>(rewardEntryPrefeb, rewardEntryParent);
							var namedSpriteWarchief = RewardSpriteRegistry.FindByName("WarchiefXP");

							// Warchief experience is labeled like "50 XP" instead of "x50".
							rewardIconDisplayWarchief.SetValues(namedSpriteWarchief.Sprite, amount + " XP", false, false, namedSpriteWarchief.Color);
							rewardIconDisplayWarchief.gameObject.SetActive(true);
							rewards.Add(rewardIconDisplayWarchief);
							break;



						case TrollsModel.Rules.LootContentType.None:
							break;

						default:
							break;
					}
				}
			}
			if (fixedLootRule.ChestSelection != null)
			{
				var chestLootTable = Rules.Loot.TryGetValue(fixedLootRule.ChestSelection.LootTable);
				if (chestLootTable != null)
				{
					// A negative rarity adds no chest icon.
					var keyRarity = Loot.GetChestRarity(chestLootTable);
					if (keyRarity >= 0)
					{
						var chestRewardIconDisplay = Instantiate<RewardIconDisplay>(rewardEntryPrefeb, rewardEntryParent);
						var keySprite = WoodChest;
						// Rarities other than 0, 1 and 2 get the wood sprite with an empty title.
						var keyName = string.Empty;

						switch (keyRarity)
						{
							case 0:
								keySprite = WoodChest;
								keyName = Localization.Get("CHEST_WOOD_TITLE");
								break;
							case 1:
								keySprite = GoldChest;
								keyName = Localization.Get("CHEST_GOLD_TITLE");
								break;
							case 2:
								keySprite = EpicChest;
								keyName = Localization.Get("CHEST_EPIC_TITLE");
								break;
							default:
								keySprite = WoodChest;
								break;
						}

						chestRewardIconDisplay.SetValues(keySprite, keyName, false, false, Color.white);
						chestRewardIconDisplay.gameObject.SetActive(true);
						rewards.Add(chestRewardIconDisplay);
					}
				}
			}

			// An unlock is shown as its name with no sprite.
			if (!string.IsNullOrEmpty(achievementlevel.Unlock))
			{
				UnityEngine.Debug.LogError("MISSING REWARD ICON: " + achievementlevel.Unlock);
				var customReward = Instantiate<RewardIconDisplay>(rewardEntryPrefeb, rewardEntryParent);
				UnityEngine.Sprite keySprite = null;

				customReward.SetValues(keySprite, achievementlevel.Unlock, false, false, Color.white);
				customReward.gameObject.SetActive(true);
				rewards.Add(customReward);
			}

		}

		#region Callbacks

		public void OnCollect()
		{
			// Collect is handed to Achievements.Collect as its callback, so the follow-up runs
			// from there.
			Singleton<Achievements>.Instance.Collect(Achievement, Collect);
		}

		public void OnGo()
		{
		}
		#endregion

		public void Collect()
		{
			// With no fixed chests pending, no panel is shown and the row is not refreshed.
			if (Chests.FixedChests.Count > 0)
			{
				var panelCamera = Singleton<Brimedor.Village.UI.NewAchievementPanel>.Instance.DialogPanel.camera;
				// The reward panel uses the achievement panel's dialog camera. Its completion
				// callback checks Achievement again before starting LevelUp.
				StaticRewardPanel.CheckForDisplay(this, panelCamera, false, () =>
				{
					if (Achievement == null)
					{
						Log.WarnNullRef("Achievement", "AchievementStatus", this);
						return;
					}

					StartCoroutine(LevelUp());
				});
			}
		}

		IEnumerator LevelUp()
		{
			var updatedLevel = Achievement.CollectedLevel + 1;

			// Waits half a second before UpdateLayout redraws the row and its rewards.
			yield return new WaitForSeconds(0.5f);
			UpdateLayout();
		}

		void Harvest(NewAchievementEntry entry, CurrencyValue value)
		{
			// Finishes the village harvest tutorial step only if it is the current one.
			if (Tutorials.IsCurrentTutorialActionId(TrollsModel.LocationType.Village, TrollsModel.TutorialRules.ActionId.VillageHarvest))
			{
				Tutorials.FinishCurrentTutorial();
			}

			// The currency scene is loaded only when no HarvestingEffectManager instance exists.
			if (!Singleton<HarvestingEffectManager>.HasInstance())
			{
				SceneService.LoadCurrency(null, null);
			}
		}
	}
}
