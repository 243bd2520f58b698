/*
 * Shows one unit's card: its sprite, level, XP progress toward the next level, stars, and a marker
 * when the next level waits on another upgrade. UpdateExistingData fills the card and needs
 * UpgradeRule set first. It gets a state from VerifyAvailability, which reads the shared Upgrades
 * singleton, and shows or hides each part by that state. The XP math treats Levels[n-1].RequiresXP
 * as the total XP for level n, so the bar shows progress between the current and next level's
 * thresholds.
 */
#region

using System.Diagnostics.CodeAnalysis;
using Polyglot;
using TrollsModel.Rules;
using UnityEngine;
using UnityEngine.UI;

#endregion

namespace Brimedor.Village.UI
{
	public class VictoryUnitEntry : BehaviourExt
	{
		#region Enums

		/// <summary>
		/// Display state of a card. VerifyAvailability yields NotAvailable, CanUnlock, CanUpgrade
		/// or Available, and UpdateExistingData also accepts Unlocking and Upgrading when deciding
		/// what to show.
		/// </summary>
		public enum UnitAvailability
		{
			NotAvailable,
			Available,
            CanUnlock,
            CanUpgrade,
            Unlocking,
            Upgrading
		}

		#endregion

		#region Fields

		[SerializeField]
		private Image silhoutte;
		[SerializeField]
		private Image image;

		[SerializeField]
		private GameObject levelObject;
		[SerializeField]
		private Text levelDisplay;

		[SerializeField]
        private GameObject xpBar;
        [SerializeField]
        private Text xpText;
        [SerializeField]
        public Slider XPSlider;
        [SerializeField]
        public GameObject barracksMaxOver;
        [SerializeField]
        public LocalizedText requiredBarracksLevelText;

		[SerializeField] private GameObject starContent;
		[SerializeField] private GameObject star1;
		[SerializeField] private GameObject star2;
		[SerializeField] private GameObject star3;
		[SerializeField] private GameObject star4;
		[SerializeField] private GameObject star5;

		private bool unitUnlocked;

		#endregion

		#region Properties

		public UpgradeRule UpgradeRule { get; set; }

		#endregion

		#region Methods

		/// <summary>
		/// Sets only the level label; the XP bar, stars and marker keep their current state.
		/// </summary>
		public void SetLevelOverride(int level)
		{
			levelDisplay.text = level.ToString();
            
		}

        /// <summary>
        /// Same XP display as in UpdateExistingData, for a caller-given XP and level; levels past
        /// the last rule show "MAX" with a full bar. Example with RequiresXP [0, 100, 250], level 2
        /// and xp 180: the base is Levels[1] = 100 and the next threshold is Levels[2] = 250, so
        /// the text reads "80 /150" and the slider is 80/150 ≈ 0.53.
        /// </summary>
        public void SetXP(int xp, int level)
        {
            if (level > (UpgradeRule.Levels.Count - 1))
            {
                xpText.text = "MAX";
                XPSlider.value = 1;
                barracksMaxOver.SetActive(false);
            }
            else
            {
                xpText.text = string.Empty + (xp - GetLevelXPRequired(level)) + " /" + (GetLevelXPRequired((level)+1) - GetLevelXPRequired(level));
                XPSlider.value = ((float)(xp - GetLevelXPRequired(level)) / (float)(GetLevelXPRequired((level)+1) - GetLevelXPRequired(level)));

                // A non-empty RequiresUpgrade on this level's rule names another upgrade that must
                // first reach RequiresLevel; the marker shows until it does.
                if (!string.IsNullOrEmpty(UpgradeRule.Levels[level].RequiresUpgrade))
                {
                    if (Upgrades.Instance.Upgrade(UpgradeRule.Levels[level].RequiresUpgrade).Level < UpgradeRule.Levels[level].RequiresLevel)
                    {
                        barracksMaxOver.SetActive(true);
                    }
                    else
                    {
                        barracksMaxOver.SetActive(false);
                    }
                }
                else
                {
                    barracksMaxOver.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Moves only the slider, with the same boundary as SetXP: a level equal to or past
        /// Levels.Count gives a full bar.
        /// </summary>
        public void SetSliderValueOverride(int xp, int level)
        {
            if (level < UpgradeRule.Levels.Count)
            {
                XPSlider.value = ((float)(xp - GetLevelXPRequired(level) ) / (float)(GetLevelXPRequired(level + 1) - GetLevelXPRequired(level) ));
            }
            else
            {
                XPSlider.value = 1;
            }
        }


        /// <summary>
        /// Levels count from 1 and the list from 0, so level n reads Levels[n-1]. Levels below 1
        /// are treated as 1, so level 0 and level 1 both return Levels[0].
        /// </summary>
        public int GetLevelXPRequired(int level)
        {
            if (level < 1)
            {
                level = 1;
            }

            var upgradeLevelRule = UpgradeRule.Levels[level - 1];
            return upgradeLevelRule.RequiresXP;
        }


        /// <summary>
        /// Counts the thresholds xp has reached, stopping at the first one above it. With
        /// RequiresXP [0, 100, 250], xp 180 gives 2 and xp 300 gives 3; an empty list gives 0.
        /// </summary>
        public int GetLevelFromXp(int xp)
        {
            int level = 1;

            foreach (var levelRule in UpgradeRule.Levels)
            {
                if (levelRule.RequiresXP > xp)
                {
                    return level - 1;
                }
                level++;
            }

            return level - 1;
        }

		public void UpdateExistingData()
		{
			if (UpgradeRule == null)
			{
				return;
			}
            
			// The same sprite goes to both the silhouette and the image; image.enabled below
			// decides which one the player sees.
			NamedSprite namedSprite = SlotSpriteRegistry.FindByName(UpgradeRule.Name);
			if (namedSprite != null)
			{
				silhoutte.sprite = namedSprite.Sprite;
				image.sprite = namedSprite.Sprite;
			}
			else
			{
				Log.ErrorNullRef("Inventory", "ITEM.IconName = 'ITEM.IconName'", this);
			}

            Upgrade upgrade = Upgrades.Instance.Upgrade(UpgradeRule.UpgradedEntityName);
			UnitAvailability availability = VerifyAvailability(this, UpgradeRule);


			// For the states NotAvailable and CanUnlock the image stays off, so only the
			// silhouette shows.
			image.enabled = availability == UnitAvailability.Available || availability == UnitAvailability.CanUpgrade || availability == UnitAvailability.Upgrading || availability == UnitAvailability.Unlocking;
			image.fillAmount = 100.0f;

            if (availability == UnitAvailability.Available || availability == UnitAvailability.CanUpgrade || availability == UnitAvailability.Upgrading)
            {
                xpBar.SetActive(true);

                //confirm we are at the correct level
                ConfirmLevel(upgrade);

                // ConfirmLevel may raise upgrade.Level, so the label and the XP math read the
                // level only after it runs.
                levelDisplay.text = upgrade.Level.ToString();

                if (upgrade.Level > (UpgradeRule.Levels.Count - 1))
                {
                    xpText.text = "MAX";
                    XPSlider.value = 1;
                    barracksMaxOver.SetActive(false);
                }
                else
                {
                    xpText.text = string.Empty + (upgrade.Experience - GetLevelXPRequired(upgrade.Level)) + " /" + (GetLevelXPRequired(upgrade.Level+1) - GetLevelXPRequired(upgrade.Level));
                    XPSlider.value = ((float)(upgrade.Experience - GetLevelXPRequired(upgrade.Level))/ (float)(GetLevelXPRequired(upgrade.Level + 1) - GetLevelXPRequired(upgrade.Level)));

                    if (!string.IsNullOrEmpty(UpgradeRule.Levels[upgrade.Level].RequiresUpgrade))
                    {
                        if (Upgrades.Instance.Upgrade(UpgradeRule.Levels[upgrade.Level].RequiresUpgrade).Level < UpgradeRule.Levels[upgrade.Level].RequiresLevel)
                        {
                            barracksMaxOver.SetActive(true);
                            // Only this path writes the required level into the marker text; SetXP
                            // leaves that text unchanged.
                            requiredBarracksLevelText.SetParameter(UpgradeRule.Levels[upgrade.Level].RequiresLevel);
                        }
                        else
                        {
                            barracksMaxOver.SetActive(false);
                        }
                    }
                    else
                    {
                        barracksMaxOver.SetActive(false);
                    }
                }
                levelObject.SetActive(true);
            }
            else
            {
                levelObject.SetActive(false);
                xpBar.SetActive(false);
                barracksMaxOver.SetActive(false);
            }

			var stars = upgrade.Stars;
			// Stars are hidden for the NotAvailable and CanUnlock states. Otherwise star n shows
			// when Stars is at least n, so 3 stars light star1 to star3.
			starContent.SetActive(availability != UnitAvailability.NotAvailable && availability != UnitAvailability.CanUnlock);
			star1.SetActive(stars > 0);
			star2.SetActive(stars > 1);
			star3.SetActive(stars > 2);
			star4.SetActive(stars > 3);
			star5.SetActive(stars > 4);
		}

		/// <summary>
		/// Order decides the result: CanUnlock wins, and it also masks CanUpgrade. After that,
		/// level 0 gives NotAvailable and any other level gives Available. A null rule or a missing
		/// upgrade record logs an error and yields NotAvailable.
		/// </summary>
		public static UnitAvailability VerifyAvailability(MonoBehaviour checker, UpgradeRule upgradeRule)
		{
			if (upgradeRule == null)
			{
				Log.ErrorNullRef("UpgradeEntry", "UpgradeRule", checker);
				return UnitAvailability.NotAvailable;
			}

			Upgrade upgradeData = Upgrades.Instance.Upgrade(upgradeRule.UpgradedEntityName);
			if (upgradeData == null)
			{
				Log.ErrorNullRef("UpgradeEntry", "UpgradeData", checker);
				return UnitAvailability.NotAvailable;
			}

			bool isLocked = Upgrades.Instance.CanUnlock(upgradeData);
			bool isUpgradable = Upgrades.Instance.CanUpgrade(upgradeData) && !isLocked;
			var requiredUpgrade = Upgrades.Instance.RequiredUpgrade(upgradeData);

			if (isLocked)
			{
				return UnitAvailability.CanUnlock;
			}
			if (isUpgradable)
			{
				return UnitAvailability.CanUpgrade;
			}
			if (upgradeData.Level == 0)
			{
				return UnitAvailability.NotAvailable;
			}
			return UnitAvailability.Available;
		}

		public void OnClick()
		{
			Sound.Instance.PlayClick();
			BarracksPanel.Instance.ClickedEntry(UpgradeRule);
		}

		/// <summary>
		/// Brings the level up to the stored XP by changing the shared Upgrade. While Experience
		/// meets Levels[Level].RequiresXP (the next level's threshold), it calls IncreaseLevel.
		/// Example with [0, 100, 250], Level 1 and Experience 260, if each call adds one: it passes
		/// 100, then 250, and stops once Level reaches Count. This reads upgrade.Rule, not
		/// UpgradeRule.
		/// </summary>
		private void ConfirmLevel(Upgrade upgrade)
		{
			if (upgrade.Level >= upgrade.Rule.Levels.Count)
			{
				return;
			}
			while (upgrade.Experience >= upgrade.Rule.Levels[upgrade.Level].RequiresXP)
			{
				upgrade.IncreaseLevel();
				if (upgrade.Level >= upgrade.Rule.Levels.Count)
				{
					return;
				}
			}
		} 

		#endregion
	}
}
