/*
 * Dialog that feeds consumable potions into one upgrade and animates its XP bar. Open reads the
 * rule and background texture from the UI stack context, works out the highest level reachable
 * under other upgrades' prerequisites, snapshots the upgrade's level and XP, builds the potion
 * buttons once, and subscribes to item changes until Close. ConsumeUpdate sets a new target XP and
 * animation length. Update then moves the shown XP toward that target, raising the level index
 * when thresholds are crossed and refreshing the text, slider, particles and rising-pitch sound.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Polyglot;
using TrollsModel.Rules;
using UnityEngine;
using UnityEngine.UI;

namespace Brimedor.Village.UI
{
	public class PotionPouchPanel : StateDialogSingleton<PotionPouchPanel>
	{
		public class PotionPouchContext
		{
			public Texture texture;
			public UpgradeRule rule;
		}

		[Serializable]
		public class Potion
		{
			public Sprite sprite;
		}

		/// <summary>
		/// Order matters: entry i is paired with consumable key i + 1 when buttons are built.
		/// </summary>
		[SerializeField] Potion[] potionTypes;

		[SerializeField] LocalizedText    LevelText;
		[SerializeField] Slider                          XPSlider;
		[SerializeField] Text                            XPText;
		[SerializeField] ParticleSystem                  levelUpEffect;
		[SerializeField] ParticleSystem                  xpGainEffect;
		[SerializeField] Transform                       ButtonPanel;
		[SerializeField] GameObject                      ButtonPrefab;
		/// <summary>
		/// Filled on the first Open when empty and reused on later opens.
		/// </summary>
		[SerializeField] List<ItemField>                 potionsInScene;
		[SerializeField] GameObject                      BarracksNeedLevelPanel;
		[SerializeField] LocalizedText                   BarracksNeedLevelText;

		[HideInInspector] public UpgradeRule UpgradeRule;

		Upgrade upgrade;
		/// <summary>
		/// currentXP is the animated, displayed value; startXP and targetXP are the ends of the
		/// current animation segment.
		/// </summary>
		int currentXP, startXP, targetXP;

		/// <summary>
		/// currentLevelIndex is zero-based; currentMaxLevel is the index of the highest level whose
		/// prerequisites allow it.
		/// </summary>
		int currentLevelIndex, currentMaxLevel;
		
		//ANIM
		float barTimer = 0;
		/// <summary>
		/// Lerp parameter, advanced by deltaTime / barTimer, so the segment lasts barTimer seconds.
		/// </summary>
		float timeSpent = 0;

		float pitch;
		int lastXP;
		
		const string expAddSound = "Village/GainGem";

		protected override void Open()
		{
			base.Open();

			object context = UIStack.Stack.GetContext(Scene.State);
			// Open requires the context to be a PotionPouchContext; anything else gives null and
			// the next line throws.
			PotionPouchContext potionPouchContext = context as PotionPouchContext;

			UpgradeRule     = potionPouchContext.rule;
			dialogPanel.Background.texture = potionPouchContext.texture;

			// Needs UpgradeRule set above and must precede UpdateGUI and the button checks, which
			// read the cap.
			SetCurrentMaxLevel();

			upgrade = Upgrades.Instance.Upgrade(UpgradeRule.UpgradedEntityName);

			//ind from 0
			currentLevelIndex = upgrade.Level - 1;
			currentXP         = upgrade.Experience;
			lastXP            = currentXP;
			startXP           = upgrade.Experience;
			targetXP          = upgrade.Experience;

			ConsumableItems.ItemChanged += ItemsChanged;

			UpdateGUI();

			if (potionsInScene.IsNullOrEmpty())
			{
				for (int i = 0; i < potionTypes.Length; i++)
				{
					ItemField itemField = Instantiate(ButtonPrefab, ButtonPanel).GetComponent<ItemField>();
					int       val       = i + 1;
					itemField.Initialize(this, potionTypes[i].sprite, ConsumableItems.Get(val));
					potionsInScene.Add(itemField);
				}
			}

			// Counts are refreshed from the account before each button redraws.
			ConsumableItems.UpdateFromDb(LoginServer.Instance.Account.ConsumableItems);
			
			for (int i = 0; i < potionsInScene.Count; i++)
			{
				potionsInScene[i].UpdatePotion();
				// A button is enabled only below the cap and if its potion keeps XP under the
				// cap's requirement: cap 500, target 450, a 40 XP potion gives 490 (enabled), a 60
				// XP potion 510 (disabled).
				potionsInScene[i].ButtonInteractable = currentLevelIndex < GetCurrentMaxLevel() && targetXP + potionsInScene[i].ConsumableItem.Rule.ExperienceAmount < UpgradeRule.Levels[GetCurrentMaxLevel()].RequiresXP;
			}
		}

		protected override void Close()
		{
			ConsumableItems.ItemChanged -= ItemsChanged;
			base.Close();
		}

		void SetCurrentMaxLevel()
		{
			// Defaults to the last level; the first level whose required upgrade is below its
			// required level becomes the cap. Levels with no requirement are skipped.
			currentMaxLevel = UpgradeRule.Levels.Count - 1;
			for (int index = 0; index < UpgradeRule.Levels.Count; index++)
			{
				UpgradeLevelRule pLevelRule = UpgradeRule.Levels[index];
				if (string.IsNullOrEmpty(pLevelRule.RequiresUpgrade)) continue;
				if (Upgrades.Instance.UpgradeLevel(pLevelRule.RequiresUpgrade) < pLevelRule.RequiresLevel)
				{
					currentMaxLevel = index;
					break;
				}
			}
		}

		int GetCurrentMaxLevel()
		{
			return Mathf.Min(currentMaxLevel, UpgradeRule.Levels.Count - 1);
		}

		void Update()
		{
			if (currentXP < targetXP)
			{
				timeSpent += Time.deltaTime / barTimer;
				// Example: start 100, target 200, barTimer 2 s; after 0.5 s timeSpent is 0.25 and
				// the bar shows 125. Ceiling lets the value reach the target.
				currentXP =  Mathf.CeilToInt(Mathf.Lerp(startXP, targetXP, timeSpent));

				// At most one level is gained per frame, and never past the cap's XP.
				if (currentXP >= GetLevelXPRequired(currentLevelIndex + 1) && currentXP <= GetLevelXPRequired(GetCurrentMaxLevel()))
				{
					levelUpEffect.Stop();
					levelUpEffect.Play();

					currentLevelIndex++;
				}

				UpdateGUI();

				// Sound plays only when the shown value changed; pitch climbs at the bar's rate.
				if (lastXP != currentXP)
				{
					pitch += Time.deltaTime / barTimer;
					
					Sound.Instance.PlayPitch(expAddSound, pitch);
				}
				
				lastXP = currentXP;
			}
			else
			{
				// Idle: particles off and pitch reset for the next animation.
				var emission = xpGainEffect.emission;
				emission.enabled = false;

				pitch = 0;
			}
		}

		void UpdateGUI()
		{
			LevelText.Parameters.Clear();
			LevelText.AddParameter(currentLevelIndex + 1);
			LevelText.Key = "LEVEL_X";

			if (currentLevelIndex + 1 < UpgradeRule.Levels.Count)
			{
				if (Upgrades.Instance.UpgradeLevel(UpgradeRule.Levels[currentLevelIndex + 1].RequiresUpgrade) < UpgradeRule.Levels[currentLevelIndex + 1].RequiresLevel)
				{
					BarracksNeedLevelPanel.SetActive(true);
					BarracksNeedLevelText.SetParameter(UpgradeRule.Levels[currentLevelIndex].RequiresLevel + 1);
				}
				else
					BarracksNeedLevelPanel.SetActive(false);

				// XP is shown relative to the current level's threshold: with thresholds 100 and
				// 250 at index 1 and 180 XP, the text reads 80 / 150 XP and the slider 0.53.
				int currentLevelXP = 0;
				if (currentLevelIndex > 0)
					currentLevelXP = GetLevelXPRequired(currentLevelIndex);

				int nextLevelXP = GetLevelXPRequired(currentLevelIndex + 1);

				XPText.text = (currentXP - currentLevelXP) + " / " + (nextLevelXP - currentLevelXP) + " XP";

				float count = (currentXP - currentLevelXP) / (float) (nextLevelXP - currentLevelXP);

				var emission = xpGainEffect.emission;
				// Particles emit only while the slider value is changing.
				emission.enabled = count != XPSlider.value;
				XPSlider.value   = count;
			}
			else
			{
				BarracksNeedLevelPanel.SetActive(false);
				
				var emission = xpGainEffect.emission;
				emission.enabled = false;
				XPText.text      = "MAX";
				XPSlider.value   = 1;
			}
		}

		public void ConsumeUpdate(float timer, int amount)
		{
			//ANIM
			timeSpent = 0f;
			barTimer  = timer;

			// Starts from the previous target, not the shown value, so consecutive calls add up.
			startXP =  targetXP;
			targetXP += amount;

			// Clamped one below the cap: cap 500, target 480 plus 50 gives 499.
			if (targetXP >= GetLevelXPRequired(GetCurrentMaxLevel())) targetXP = GetLevelXPRequired(GetCurrentMaxLevel()) - 1;

			for (int i = 0; i < potionsInScene.Count; i++)
				potionsInScene[i].ButtonInteractable = targetXP + potionsInScene[i].ConsumableItem.Rule.ExperienceAmount < UpgradeRule.Levels[GetCurrentMaxLevel()].RequiresXP -1;
		}
		
		public int GetLevelXPRequired(int levelIndex)
		{
			// Any index at or past the cap reports the cap level's XP.
			if (levelIndex >= GetCurrentMaxLevel())
				return UpgradeRule.Levels[GetCurrentMaxLevel()].RequiresXP;
			
			return UpgradeRule.Levels[levelIndex].RequiresXP;
		}
		
		public int RemainingXPRequiredToMax()
		{
			// Uses the upgrade object's experience, not the animated values.
			return UpgradeRule.Levels[GetCurrentMaxLevel()].RequiresXP - upgrade.Experience;
		}

		public void Click(int consumedAmount, int value, ConsumableItem consumableItem)
		{
			// Zero or negative amounts spend nothing.
			if (consumedAmount > 0)
				ConsumableItems.Spend(consumableItem, consumedAmount, upgrade.Id);
		}

		public void ItemsChanged(ConsumableItem item, int count)
		{
			// Only buttons for the changed item redraw; the village refreshes afterwards.
			foreach (ItemField field in potionsInScene)
			{
				if (field.ConsumableItem == item)
					field.UpdatePotion();
			}

			VillageController.RefreshVillage();
		}
	}
}
