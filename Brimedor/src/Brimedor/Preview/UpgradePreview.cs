/*
 * Builds the preview for one upgrade: a unit, a spell, an ultimate spell, a pooled village
 * building or a worker marker. Setting UpgradeRule to a non-null value clears the worker flag, and
 * setting IsWorker to true clears the rule, so those two setters never leave both set. Create
 * builds the part for the rule's type, shows only the parts that hold something, then calls
 * UpdateData. UpdateData sets the lock overlay, level label and decolor amount from the level and
 * the upgrade state. Put returns every part to its pools and is called before a new preview is
 * built, as UpgradeEntry does.
 */
namespace Brimedor.Preview
{
    using System;
    using TrollsModel;
    using TrollsModel.Rules;
    using UnityEngine;

    [Serializable]
    public class UpgradePreview
    {
        [SerializeField]
        private UnitPreview unit;

        [SerializeField]
        private Transform villageEntityContent;

        private VillageEntityRule villageEntityRule;

        private Village.VillageEntitySettings villageEntity;

        [SerializeField]
        private SpellPreview spell;

        [SerializeField]
        private SpellPreview ultimate;

        [SerializeField]
        private GameObject workerContent;

        [NonSerialized]
        private bool isWorker;

        [NonSerialized]
        private UpgradeRule upgradeRule;

        [SerializeField]
        private TextContent levelText;

        [SerializeField]
        private ContentPanel locked;

        [SerializeField]
        private GameObject levelBackground;

        /// <summary>
        /// Setting true clears UpgradeRule; setting false leaves the rule as it is.
        /// </summary>
        public bool IsWorker
        {
            get
            {
                return this.isWorker;
            }

            set
            {
                this.isWorker = value;
                if (!value)
                {
                    return;
                }

                this.UpgradeRule = null;
            }
        }

        /// <summary>
        /// Setting a non-null rule clears IsWorker; setting null leaves IsWorker unchanged.
        /// </summary>
        public UpgradeRule UpgradeRule
        {
            get
            {
                return this.upgradeRule;
            }

            set
            {
                this.upgradeRule = value;
                if (value == null)
                {
                    return;
                }

                this.isWorker = false;
            }
        }

        public IAlpha MaterialEffect
        {
            get
            {
                return unit.MaterialEffect;
            }
        }

        /// <summary>
        /// Only buildings (Building type) are taken from the pool. villageEntity stays null on
        /// failure, which hides villageEntityContent in Create.
        /// </summary>
        private void CreateBuilding(UpgradeRule rule)
        {
            if (rule.Type != UpgradeType.Building)
            {
                return;
            }

            this.villageEntityRule = BuildingService.GetVillageEntityRule(rule);

            if (this.villageEntityRule == null)
            {
                Log.Error("UpgradePreview", "Failed to find a villageEntity named " + rule.UpgradedEntityName, null);
                return;
            }

            // The building is placed under villageEntityContent. Its rule is kept so PutBuilding
            // can return it to the same pool.
            this.villageEntity = PoolService.Get(this.villageEntityRule, this.villageEntityContent, true);

            if (this.villageEntity == null)
            {
                Log.Error("UpgradePreview", "Failed to find a villageEntity prefab for " + rule.UpgradedEntityName, null);
                return;
            }
        }

        /// <summary>
        /// The worker marker is visible only when IsWorker is set, and is skipped when no worker
        /// content is assigned.
        /// </summary>
        private void CreateWorker()
        {
            if (this.workerContent == null)
            {
                return;
            }

            this.workerContent.SetActive(this.IsWorker);
        }

        /// <summary>
        /// Releases every part whatever the rule type is. PutBuilding clears villageEntity, so a
        /// second Put does nothing for the building.
        /// </summary>
        public void Put()
        {
            this.unit.PutUnit();
            this.PutBuilding();
            this.ultimate.PutSpell();
            this.spell.PutSpell();
        }

        private void PutBuilding()
        {
            if (this.villageEntity == null)
            {
                return;
            }

            PoolService.Put(this.villageEntityRule, this.villageEntity);
            this.villageEntity = null;
        }

        /// <summary>
        /// Only the part matching UpgradeRule.Type is created. With no rule nothing new is created,
        /// but the worker marker and part visibility are still updated and UpdateData returns
        /// early.
        /// </summary>
        public void Create(int level, int prefablevel, float decolorAmount = 0)
        {
            if (this.UpgradeRule != null)
            {
                switch (this.UpgradeRule.Type)
                {
                    case UpgradeType.Unit:
                        this.unit.CreateUnit(this.UpgradeRule);
                        break;
                    case UpgradeType.Spell:
                        this.spell.CreateSpell(this.UpgradeRule);
                        break;
                    case UpgradeType.Building:
                        this.CreateBuilding(this.UpgradeRule);
                        break;
                    case UpgradeType.Ultimate:
                        this.ultimate.CreateSpell(this.UpgradeRule);
                        break;
                }
            }

            this.CreateWorker();

            // A part is shown only when it actually holds a spell or unit; parts without assigned
            // content are left alone.
            if (this.ultimate.HasContent)
            {
                this.ultimate.SetActive(this.ultimate.HasSpell);
            }
            if (this.spell.HasContent)
            {
                this.spell.SetActive(this.spell.HasSpell);
            }
            if (this.unit.HasContent)
            {
                this.unit.SetActive(this.unit.HasUnit);
            }
            // The building container shows only when CreateBuilding got an entity from the pool.
            if (this.villageEntityContent != null)
            {
                this.villageEntityContent.gameObject.SetActive(this.villageEntity != null);
            }

            this.UpdateData(level, prefablevel, decolorAmount);
        }

        public void Collect()
        {
            this.unit.Celebrate();
        }

        /// <summary>
        /// Level 0 means not unlocked yet. Example: level 0 with CanUpgrade true hides the lock and
        /// shows the level background and a label of 1, through Mathf.Max. Level 0 with CanUpgrade
        /// false shows only the lock. Level 4 shows the label 4 either way.
        /// </summary>
        public void UpdateData(int level, int prefabLevel, float decolorAmount = 0)
        {
            if (this.UpgradeRule == null)
            {
                return;
            }

            var isUnlocked = level > 0;
            var canUpgrade = Upgrades.Instance.CanUpgrade(Upgrades.Instance.Upgrade(UpgradeRule));

            if (this.locked != null && this.locked.HasContent)
            {
                this.locked.SetActive(!isUnlocked && !canUpgrade);
            }

            if (this.levelBackground != null)
            {
                this.levelBackground.SetActive(isUnlocked || canUpgrade);
            }

            if (this.levelText != null && this.levelText.HasContent)
            {
                this.levelText.SetActive(isUnlocked || canUpgrade);
                this.levelText.SetParameter(Mathf.Max(1, level));
            }

            switch (UpgradeRule.Type)
            {
                case UpgradeType.Unit:
                    if (this.unit != null)
                    {
                        this.unit.SetDecolor(decolorAmount);
                    }
                    break;
                case UpgradeType.Spell:
                    if (this.spell != null)
                    {
                        this.spell.SetDecolor(decolorAmount);
                    }
                    break;
                // Buildings also switch their model to prefabLevel, which the caller derives
                // separately from level.
                case UpgradeType.Building:
                    if (this.villageEntity != null)
                    {
                        this.villageEntity.SetDecolor(decolorAmount);
                        this.villageEntity.UpdateBuilding(prefabLevel);
                    }
                    break;
                case UpgradeType.Ultimate:
                    if (this.ultimate != null)
                    {
                        this.ultimate.SetDecolor(decolorAmount);
                    }
                    break;
            }
        }

        public void UpdateUnitAlpha(float alpha)
        {
            this.unit.SetAlpha(alpha);
        }
    }
}
