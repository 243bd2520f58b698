/*
 * Shows an upgradable entity's star rank and shard progress, its level and XP progress, and its
 * stats and skills. Initialize stores the entity and runs UpgradeInit, which sets the background,
 * calls the base Initialize and lays out stats and skills for the next level. It then fills the
 * shard/rank and XP views from the upgrade named by UpgradeRule.UpgradedEntityName.
 * SetupXPAndLevel lays out stats and skills again for the current level, replacing UpgradeInit's
 * layout. After that, each potion consumption reported by LoginServer refreshes the XP view.
 */
using Brimedor;
using System;
using Polyglot;
using TrollsModel;
using TrollsModel.Rules;
using TrollsModel.TutorialRules;
using UnityEngine;
using UnityEngine.UI;

namespace Brimedor.Village.UI
{
    public class BarracksUpgradePanel : EntityPanel<BarracksUpgradePanel>
    {
        
        [SerializeField] private LocalizedText levelText;
        [SerializeField] private Text XPText;
        [SerializeField] private Slider XPSlider;
        [SerializeField] private LocalizedText nextRankText;
        [SerializeField] private Image shardImage;
        [SerializeField] private LocalizedText currentRankText;
        [SerializeField] private LocalizedText currentShardsText;
        [SerializeField] private GameObject MergeButton;
        [SerializeField] private Camera uiCamera;
        [SerializeField] private StatsPanel stats;
        [SerializeField] private SkillsPanel skills;
        
        public GameObject[] Stars;
        
        private UpgradeEntity upgradeEntity;

        protected override void Initialize(UpgradeEntity uEntity)
        {
	        upgradeEntity = uEntity;
			UpgradeInit();
			
			var upgrade = Upgrades.Instance.Upgrade(UpgradeRule.UpgradedEntityName);
			SetupShardsAndRank(upgrade);
			SetupXPAndLevel(upgrade);
			// Removing the handler before adding it keeps at most one subscription from this panel
			// when Initialize runs more than once.
			LoginServer.PotionSuccessfullyConsumed -= OnPotionsConsumed;
			LoginServer.PotionSuccessfullyConsumed += OnPotionsConsumed;
		}

		private void OnPotionsConsumed()
		{
			SetupXPAndLevel();
		}

		/// <summary>
		/// Treats ShardsRequired as cumulative thresholds indexed by current stars; for example,
		/// with [10, 30], 1 star and 18 shards, it shows 8 of 20. At 30 or more shards the merge
		/// button appears with rank 2, and the current rank and shard texts are left as they were.
		/// At or past the list's end it shows the maxed-out text.
		/// </summary>
		public void SetupShardsAndRank (Upgrade upgrade = null)
		{
		    if (upgrade == null)
		    {
		        upgrade = Upgrades.Instance.Upgrade(UpgradeRule.UpgradedEntityName);
		    }
		    var stars = upgrade.Stars;
			MergeButton.SetActive(false);
			if (stars < UpgradeRule.ShardsRequired.Count)
			{
                if (upgrade.Shards >= UpgradeRule.ShardsRequired[stars])
                {
				    MergeButton.SetActive(true);
					nextRankText.Parameters.Clear();
				    nextRankText.AddParameter(stars + 1);
				    nextRankText.Key = "RANK_X";
                }
                else
                {
                    currentRankText.Parameters.Clear();
                    currentRankText.AddParameter(stars);
                    currentRankText.Key = "RANK_X";
                    // With 0 stars there is no previous threshold, so progress is counted from 0
                    // shards.
                    var min = (stars - 1) >= 0 ? UpgradeRule.ShardsRequired[stars - 1] : 0;
                    currentShardsText.Parameters.Clear();
                    currentShardsText.AddParameter(upgrade.Shards - min);
                    currentShardsText.AddParameter(UpgradeRule.ShardsRequired[stars] - min);
                    currentShardsText.Key = "SHARDS_AMOUNTOFMAX";
                }
            }
			else
			{
                currentRankText.Parameters.Clear();
                currentRankText.AddParameter(stars);
                currentRankText.Key = "RANK_X";

				currentShardsText.Parameters.Clear();
				currentShardsText.AddParameter(stars);
				currentShardsText.Key = "SHARDS_MAXEDOUT"; 
			}

            // The shard icon is looked up by the upgrade's name in the registry.
            shardImage.sprite = ShardSpriteRegistry.FindByName (upgrade.UpgradeName).Sprite;			

            // Needs at least five Stars entries; icon i shows when stars exceed i, so 3 stars
            // lights the first three.
            Stars[0].SetActive(stars > 0);
            Stars[1].SetActive(stars > 1);
            Stars[2].SetActive(stars > 2);
            Stars[3].SetActive(stars > 3);
            Stars[4].SetActive(stars > 4);			
		}

		/// <summary>
		/// Shows XP gained inside the current level against that level's span. For example, at
		/// level 2 with 150 XP, thresholds of 100 for level 2 and 300 for level 3 give "50 /200"
		/// and a slider of 0.25.
		/// </summary>
		public void SetupXPAndLevel(Upgrade upgrade = null)
		{
		    if (upgrade == null)
		    {
		        upgrade = Upgrades.Instance.Upgrade(UpgradeRule.UpgradedEntityName);
		    }

		    levelText.Parameters.Clear();
		    levelText.AddParameter(upgrade.Level);
		    levelText.Key = "LEVEL_X";

		    // Reading the threshold of Level + 1 means index Level, so this check keeps that index
		    // inside Levels.
		    if (upgrade.Level < UpgradeRule.Levels.Count)
		    {
		        XPText.text = string.Empty + (upgrade.Experience - GetLevelXPRequired(upgrade.Level)) + " /" + (GetLevelXPRequired(upgrade.Level + 1) - GetLevelXPRequired(upgrade.Level));
		        XPSlider.value = ((float) (upgrade.Experience - GetLevelXPRequired(upgrade.Level)) / (float) (GetLevelXPRequired(upgrade.Level + 1) - GetLevelXPRequired(upgrade.Level)));
		    }
		    else
		    {
		        XPText.text = "MAX";
		        XPSlider.value = 1.0f;
		    }

            // Replaces UpgradeInit's layout, which used Level + 1, with the current level.
            stats.UpdateLayout (upgradeEntity.UpgradeRule, upgrade.Level, true, true, true);
            stats.Show();
            skills.UpdateLayout(upgradeEntity.UpgradeRule, upgrade.Level, false);
            skills.Show();
        }

        /// <summary>
        /// Level n maps to Levels[n - 1]; levels below 1 are raised to 1, so level 0 reads the
        /// first entry's threshold.
        /// </summary>
        public int GetLevelXPRequired (int level)
        {
            if (level < 1)
            {
                level = 1;
            }

            var upgradeLevel = UpgradeRule.Levels[level - 1];

            return upgradeLevel.RequiresXP;
        }

        public void OpenPotionWindow()
        {
            SceneService.LoadPotionPouch(uiCamera, UpgradeRule);
        }

	    /// <summary>
	    /// Locks the close button before the base class starts the upgrade; UpgradeInit unlocks it
	    /// again.
	    /// </summary>
	    protected override void StartUpgradeInternal()
        {
            Interactable(false);
            base.StartUpgradeInternal();
        }

        private void Interactable(bool interactable)
        {
            if (CloseButton)
            {
                CloseButton.Interactable = interactable;
            }
        }

        /// <summary>
        /// Only checks that the tutorial action is StartUpgrade for this panel's rule, logging an
        /// error and returning otherwise.
        /// </summary>
        public override void DoAction(TutorialRule tutorial, TutorialActionRule action)
        {
            if (action.Id != ActionId.StartUpgrade)
            {
                Log.ErrorNullRef("Tutorial.UpgradePanel", "Upgrade is not StartUpgrade but " + action.Id);
                return;
            }

            if (action.Entity != UpgradeRule.Name)
            {
                Log.Error("Tutorial.UpgradePanel", "Entity name (" + action.Entity + " != " + UpgradeRule.Name + ")");
                return;
            }
        }

        protected void UpgradeInit()
	    {
	        // Runs before the null check, so the close button is re-enabled even when no entity is
	        // set.
	        Interactable(true);
	        if (upgradeEntity == null)
	        {
	            Log.ErrorNullRef("UpgradePanel", "Upgrade", this);
	            return;
	        }

	        var renderTexture = upgradeEntity.texture;
	        DialogPanel.Background.texture = renderTexture;

	        var rule = upgradeEntity.UpgradeRule;
	        // The base panel and the stat and skill layouts are built for the level after the
	        // entity's current one.
	        var level = upgradeEntity.Level + 1;
	        Initialize(rule, level, upgradeEntity.UpgradeRule.UpgradeTitleKey, upgradeEntity.UpgradeRule.DescLocalizationKey);

	        var upgrade = Upgrades.Instance.Upgrade(upgradeEntity.UpgradeRule);
	        var levelRule = Upgrades.FindNextUpgradeLevelRule(rule.Name, upgradeEntity.Level);
	        var canUpgrade = Upgrades.Instance.CanUpgrade(upgrade);

	        var upgradeRequired = Upgrades.Instance.RequiredUpgrade(rule.Name, upgradeEntity.Level);

	        stats.UpdateLayout (rule, level, true, true, true);
	        stats.Show();
	        skills.UpdateLayout(rule, level, true);
	        skills.Show();
        }

	    public void SetContent(bool state){
		    Content.SetActive(state);
	    }
    }
}
