/*
 * Shows a compact preview of either an upgrade or a worker. Assigning UpgradeRule or IsWorker
 * decides which of the spell slot, unit slot, building content and worker content is visible. The
 * two settings exclude each other: a true IsWorker clears the rule, and a non-null rule clears the
 * worker flag. Spell and unit upgrades only get an icon sprite. A building upgrade takes an
 * instance from PoolService under villageEntityParent; UpdateData recolors and levels it, and Put
 * returns it to the pool.
 */
using System;

using Brimedor;
using Brimedor.Village;
using Brimedor.Village.UI;

using JetBrains.Annotations;

using TrollsModel.Rules;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class SmallUpgradePreview
{
    #region Fields

    [SerializeField]
    SlotPreview unit;

    [SerializeField]
    SlotPreview spell;

    [NonSerialized]
    bool isWorker;

    [SerializeField]
    [RequiredField]
    GameObject villageEntityContent;

    [SerializeField]
    Transform villageEntityParent;
    [SerializeField]
    GameObject workerContent;

    /// <summary>
    /// Pooled building instance; null when no building was created or after Put.
    /// </summary>
    VillageEntitySettings villageEntity;

    /// <summary>
    /// Kept so PutBuilding returns the instance under the rule it was taken with.
    /// </summary>
    TrollsModel.VillageEntityRule villageEntityRule;

    [NonSerialized]
    UpgradeRule upgradeRule;

    #endregion


    #region Public Properties

    public SlotPreview Unit
    {
        get { return unit; }
        set { unit = value; }
    }

    public SlotPreview Spell
    {
        get { return spell; }
        set { spell = value; }
    }

    public bool IsWorker
    {
        get { return isWorker; }
        set
        {
            isWorker = value;

            // Setting false only stores the flag and runs no layout pass, so the worker content
            // keeps its visibility until UpgradeRule is next assigned.
            if (value)
            {
                UpgradeRule = null;
            }
        }
    }

    public UpgradeRule UpgradeRule
    {
        get { return upgradeRule; }
        set
        {
            upgradeRule = value;

            if (value != null)
            {
                isWorker = false;
            }

            // Runs on every assignment, null included; with null, every section except the worker
            // content is hidden.
            UpdateLayout();
        }
    }

    #endregion

    void UpdateLayout()
    {
        Spell.SetActive(UpgradeRule != null && UpgradeRule.Type == UpgradeType.Spell);
        Unit.SetActive(UpgradeRule != null && UpgradeRule.Type == UpgradeType.Unit);
        this.villageEntityContent.SetActive(UpgradeRule != null && UpgradeRule.Type == UpgradeType.Building);
        // Only the worker content depends on IsWorker; an Ultimate rule, for example, hides all
        // four sections.
        this.workerContent.SetActive(IsWorker);

        if (UpgradeRule == null)
        {
            return;
        }
        if (UpgradeRule != null && UpgradeRule.Type == UpgradeType.Spell)
        {
            Spell.UpdateSprite(SlotIcon.Get(UpgradeRule.UpgradedEntityName));
        }

        if (UpgradeRule != null && UpgradeRule.Type == UpgradeType.Unit)
        {
            Unit.UpdateSprite(SlotIcon.Get(UpgradeRule.UpgradedEntityName));
        }
        else
        {
            // Reached for every non-unit type, spells included; CreateBuilding returns at once
            // unless the type is Building.
            CreateBuilding(UpgradeRule);
        }
    }

    void CreateBuilding(UpgradeRule rule)
    {
        if (rule.Type != UpgradeType.Building)
            return;

        this.villageEntityRule = BuildingService.GetVillageEntityRule(rule);
        if (this.villageEntityRule == null)
        {
            Log.Error("UpgradePreview", "Failed to find a villageEntity named " + rule.UpgradedEntityName);
            return;
        }

        this.villageEntity = PoolService.Get(this.villageEntityRule, this.villageEntityParent, true);
        if (this.villageEntity == null)
        {
            Log.Error("UpgradePreview", "Failed to find a villageEntity prefab for " + rule.UpgradedEntityName);
            return;
        }
    }

    /// <summary>
    /// Only Building upgrades are affected: decolorAmount goes to SetDecolor and prefabLevel to
    /// UpdateBuilding on the pooled instance.
    /// </summary>
    public void UpdateData(int level, int prefabLevel, float decolorAmount = 0)
    {
        if (UpgradeRule == null)
        {
            return;
        }

        switch (UpgradeRule.Type)
        {
            case UpgradeType.Unit:
                break;
            case UpgradeType.Spell:
                break;
            case UpgradeType.Building:
                // villageEntity is null when creation failed or after Put, and then nothing is updated.
                if (this.villageEntity == null)
                {
                    break;
                }
                this.villageEntity.SetDecolor(decolorAmount);
                this.villageEntity.UpdateBuilding(prefabLevel);
                break;
            case UpgradeType.Ultimate:
                break;
        }
    }

    public void Put()
    {
        PutBuilding();
    }

    void PutBuilding()
    {
        if (this.villageEntity != null)
        {
            PoolService.Put(this.villageEntityRule, this.villageEntity);
            // Cleared so a second Put does nothing.
            this.villageEntity = null;
        }
    }

    [Serializable]
    public class SlotPreview : ContentPanel
    {
        #region Fields

        [SerializeField]
        private Image image;

        #endregion

        #region Public Properties

        public Image Image { get { return image; } set { image = value; } }

        #endregion

        public void UpdateSprite(Sprite get)
        {
            Image.sprite = get;
        }
    }
}
