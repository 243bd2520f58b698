/*
 * Draws one unit card in the barracks list from the player's upgrade data for its UpgradeRule.
 * UpdateExistingData asks VerifyAvailability for a state and a progress fraction. From these it
 * sets the button, sprite fill, unlock labels, level and XP bar, potion icon and stars. The XP
 * helpers read RequiresXP from UpgradeRule.Levels, where level n maps to index n - 1. The panel
 * calls UpdateGlow every frame, and OnClick hands the rule back to the panel.
 */
using Brimedor.UI;
using Polyglot;
using TrollsModel.Rules;
using UnityEngine;
using UnityEngine.UI;

namespace Brimedor.Village.UI
{
    public class BarracksUnitEntry : BehaviourExt
    {
        #region Serialized Fields

        [SerializeField] MegaImage silhoutte;
        [SerializeField] MegaImage image;

        #region Components

        [SerializeField] private ButtonContent button;

        #region Level and Xp

        [SerializeField] GameObject levelObject;
        [SerializeField] Text levelDisplay;
        [SerializeField] GameObject xpBar;
        [SerializeField] public Slider XPSlider;
        [SerializeField] Text xpText;

        [Space]
        #endregion

        #region Stars

        [SerializeField] GameObject starContent;
        [SerializeField] GameObject star1;
        [SerializeField] GameObject star2;
        [SerializeField] GameObject star3;
        [SerializeField] GameObject star4;
        [SerializeField] GameObject star5;

        #endregion

        #region Unlocking
        [SerializeField] GameObject UnlockShardCountLabel;
        [SerializeField] Text UnlockShardCountText;
        [SerializeField] public Slider UnlockShardSlider;
        [SerializeField] GameObject UnlockNowLabel;
        #endregion

        [SerializeField] Transform canPotionUp;
        [SerializeField] AnimationCurve potionCurve;

        private float glowTime;
        private bool unitUnlocked;

        #endregion

        #endregion

        #region Public Properties

        /// <summary>
        /// Must be set before UpdateExistingData or any XP helper runs, since all of them read it;
        /// UpdateExistingData logs and returns when it is null.
        /// </summary>
        public UpgradeRule UpgradeRule { get; set; }

        #endregion

        /// <summary>
        /// A level above zero yields Available, CanUpgrade or Maxed; level zero yields CanUnlock,
        /// Unlocking or NotAvailable.
        /// </summary>
        public enum UnitAvailability
        {
            NotAvailable,
            Available,
            CanUnlock,
            CanUpgrade,
            Unlocking,
            Maxed,
        }

        public void SetLevelOverride(int level)
        {
            // The input is zero-based, so level 0 shows 1; UpdateExistingData shows upgrade.Level
            // as it is.
            this.levelDisplay.text = (level + 1).ToString();
        }

        public void SetXP(int xp, int level)
        {
            int prevLevelXp = GetLevelXPRequired(level);
            if (level < UpgradeRule.Levels.Count - 1)
            {
                // Shows the XP earned inside the current level over that level's span. With
                // RequiresXP values 0, 100, 250 and level 2, the base is Levels[1] = 100 and the
                // next threshold is Levels[2] = 250, so 180 XP shows 80/150. From level
                // Levels.Count - 1 upward it shows MAX.
                xpText.text = (xp - prevLevelXp) + "/" + (GetLevelXPRequired(level + 1) - prevLevelXp);
            }
            else
            {
                xpText.text = "MAX";
            }
            UnitService.ConfirmLevel(Upgrades.Instance.Upgrade(UpgradeRule.UpgradedEntityName));
            // Shows the potion icon and restarts its glow when potions can level the unit;
            // otherwise it hides the icon.
            if (CanPotionUp(Upgrades.Instance.Upgrade(UpgradeRule.UpgradedEntityName)))
            {
                canPotionUp.gameObject.SetActive(true);
                canPotionUp.rotation = Quaternion.identity;
                glowTime = 0f;
            }
            else
            {
                canPotionUp.gameObject.SetActive(false);
            }
        }

        public void UpdateGlow()
        {
            if (!this.canPotionUp.gameObject.activeSelf)
                return;

            // glowTime restarts at 0 each time the icon is shown, so the sine starts at 0. The
            // curve value sets the tilt in degrees and adds one percent of itself to the scale.
            glowTime += Time.deltaTime;
            var sin = Mathf.Sin(glowTime);
            this.canPotionUp.rotation = Quaternion.Euler(0, 0, potionCurve.Evaluate(sin));
            this.canPotionUp.localScale = Vector3.one + Vector3.one * potionCurve.Evaluate(sin) * 0.01f;
        }

        public void SetSliderValueOverride(int xp, int level)
        {
            int prevLevelXp = GetLevelXPRequired(level);
            if (level < UpgradeRule.Levels.Count - 1)
            {
                // Uses the same span as SetXP, given as a fraction: 180 XP at level 2 in the
                // example above gives 80 / 150, about 0.53.
                XPSlider.value = (float)(xp - prevLevelXp) / (float)(GetLevelXPRequired(level + 1) - prevLevelXp);
            }
            else
            {
                XPSlider.value = 1;
            }
        }

        public int GetLevelXPRequired(int level)
        {
            // Levels 0 and 1 both read Levels[0]; a level above Levels.Count indexes past the end.
            if (level < 1)
                level = 1;

            int lvlNum = level - 1;

            UpgradeLevelRule levelRule = UpgradeRule.Levels[lvlNum];
            return levelRule.RequiresXP;
        }

        public int GetLevelFromXp(int xp)
        {
            int level = 0;
            // Counts the levels whose RequiresXP is at most xp, stopping at the first one that
            // exceeds it, and returns that count minus one. With 0, 100, 250: 180 XP returns 1,
            // 300 XP returns 2, and XP below the first requirement returns -1.
            foreach (UpgradeLevelRule upgradeRule in UpgradeRule.Levels)
            {
                if (upgradeRule.RequiresXP > xp)
                {
                    return level - 1;
                }
                level++;
            }
            return level - 1;
        }

        public void UpdateExistingData()
        {
            var rule = UpgradeRule;

            if (rule == null)
            {
                Log.ErrorNullRef("Inventory", "UpgradeRule", this);
                return;
            }

            var upgrade = Upgrades.Instance.Upgrade(rule.UpgradedEntityName);

            if (upgrade == null)
            {
                Log.ErrorNullRef("Inventory", "upgrade", this);
                return;
            }
            UnitService.ConfirmLevel(upgrade);
            float progress;
            UnitAvailability availability = VerifyAvailability(this, rule, out progress);

            // Cards that are locked with no shards, or still collecting unlock shards, cannot be
            // pressed.
            button.Interactable = availability != UnitAvailability.NotAvailable && availability != UnitAvailability.Unlocking;

            var i = SlotSpriteRegistry.FindByName(rule.Name);

            if (i != null)
            {
                silhoutte.sprite = i.Sprite;
                image.sprite = i.Sprite;
            }
            else
            {
                Log.ErrorNullRef("Inventory", "ITEM.IconName = 'ITEM.IconName'", this);
            }

            // When the image is hidden, only the silhouette shows; during Unlocking the image
            // fills by the shard fraction.
            image.enabled = availability != UnitAvailability.NotAvailable;

            image.fillAmount = availability == UnitAvailability.Unlocking ? progress : 1;

            silhoutte.DeColor = 1;
            silhoutte.Update();

            if (UnlockNowLabel != null)
            {
                UnlockNowLabel.SetActive(availability == UnitAvailability.CanUnlock);
            }
            if (UnlockShardCountLabel != null)
            {
                UnlockShardCountLabel.SetActive(availability == UnitAvailability.Unlocking);
            }
            if (UnlockShardCountText != null)
            {
                // ShardsRequired is indexed by Stars only in the Unlocking case.
                UnlockShardCountText.text = availability == UnitAvailability.Unlocking ? string.Empty + upgrade.Shards + " / " + rule.ShardsRequired[upgrade.Stars] : "NotUnlocking";
            }
            if (UnlockShardSlider != null)
            {
                UnlockShardSlider.value = upgrade.NextStarProgress;
            }

            if (availability == UnitAvailability.Available || availability == UnitAvailability.CanUpgrade || availability == UnitAvailability.Maxed)
            {
                xpBar.SetActive(true);
                // pop our potion
                UnitService.ConfirmLevel(upgrade);
                if (CanPotionUp(upgrade))
                {
                    canPotionUp.gameObject.SetActive(true);
                    canPotionUp.rotation = Quaternion.identity;
                    glowTime = 0f;
                }
                else
                {
                    canPotionUp.gameObject.SetActive(false);
                }

                levelDisplay.text = upgrade.Level.ToString();

                // Keeping Level below Levels.Count keeps GetLevelXPRequired(Level + 1), which
                // reads Levels[Level], in range. With five levels, level 4 reads Levels[3] and
                // Levels[4], and level 5 shows MAX.
                if (upgrade.Level < UpgradeRule.Levels.Count)
                {
                    xpText.text = "" + (upgrade.Experience - GetLevelXPRequired(upgrade.Level)) + " /" + (GetLevelXPRequired(upgrade.Level + 1) - GetLevelXPRequired(upgrade.Level));
                    XPSlider.value = (upgrade.Experience - GetLevelXPRequired(upgrade.Level)) / (float)(GetLevelXPRequired(upgrade.Level + 1) - GetLevelXPRequired(upgrade.Level));
                }
                else
                {
                    xpText.text = "MAX";
                    XPSlider.value = 1;
                }

                levelObject.SetActive(true);
            }
            else
            {
                canPotionUp.gameObject.SetActive(false);
                levelObject.SetActive(false);
                xpBar.SetActive(false);
            }

            int stars = upgrade.Stars;
            // Stars appear only once the unit has a level. Each star lights when Stars exceeds its
            // position, so 3 lights star1 to star3, and any value above 5 lights all five.
            starContent.SetActive(availability != UnitAvailability.NotAvailable && availability != UnitAvailability.CanUnlock && availability != UnitAvailability.Unlocking);
            star1.SetActive(stars > 0);
            star2.SetActive(stars > 1);
            star3.SetActive(stars > 2);
            star4.SetActive(stars > 3);
            star5.SetActive(stars > 4);
        }

        public static UnitAvailability VerifyAvailability(MonoBehaviour checker, UpgradeRule upgradeRule, out float progress)
        {
            if (upgradeRule == null)
            {
                Log.ErrorNullRef("UpgradeEntry", "UpgradeRule", checker);
                progress = 0f;
                return UnitAvailability.NotAvailable;
            }

            var data = Upgrades.Instance.Upgrade(upgradeRule.UpgradedEntityName);
            if (data == null)
            {
                Log.ErrorNullRef("UpgradeEntry", "UpgradeData", checker);
                progress = 0f;
                return UnitAvailability.NotAvailable;
            }

            // Maxed is tested before ShardsRequired[data.Stars] is read, because Stars equal to
            // the list length would index past its end. With ShardsRequired 10, 20, 50: Stars 1
            // and 5 shards gives Available with 0.25, and 20 shards gives CanUpgrade.
            if (data.Level > 0)
            {
                if (data.Stars == upgradeRule.ShardsRequired.Count)
                {
                    progress = 1f;
                    return UnitAvailability.Maxed;
                }
                if (data.Shards >= upgradeRule.ShardsRequired[data.Stars])
                {
                    progress = 1f;
                    return UnitAvailability.CanUpgrade;
                }
                progress = data.Shards / (float)upgradeRule.ShardsRequired[data.Stars];
                return UnitAvailability.Available;
            }
            if (data.Unlockable)
            {
                progress = 1f;
                return UnitAvailability.CanUnlock;
            }
            // At level zero, 4 shards against a first requirement of 10 gives Unlocking with 0.4;
            // no shards and not unlockable gives NotAvailable.
            if (data.Shards > 0)
            {
                progress = (float)data.Shards / upgradeRule.ShardsRequired[0];
                return UnitAvailability.Unlocking;
            }
            progress = 0f;
            return UnitAvailability.NotAvailable;
        }


        public void OnClick()
        {
            Sound.Instance.PlayClick();
            BarracksPanel.Instance.ClickedEntry(UpgradeRule);
        }

        public bool CanPotionUp(Upgrade upgrade)
        {
            return UnitService.CanLevelUpWithXpPotions(upgrade);
        }

        public int GetCurrentMaxLevel()
        {
            // Returns the first level index whose RequiresUpgrade prerequisite is below
            // RequiresLevel, or the last index when nothing blocks. Levels with an empty
            // RequiresUpgrade never block.
            for (int i = 0; i < UpgradeRule.Levels.Count; i++)
            {
                var req = UpgradeRule.Levels[i];
                if (!string.IsNullOrEmpty(req.RequiresUpgrade) &&
                    Upgrades.Instance.UpgradeLevel(req.RequiresUpgrade) < req.RequiresLevel)
                {
                    return i;
                }
            }

            return UpgradeRule.Levels.Count - 1;
        }
    }
}
