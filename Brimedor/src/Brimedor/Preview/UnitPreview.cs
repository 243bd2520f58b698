/*
 * Displays an upgrade's unit as a pooled preview instance. CreateUnit resolves the unit rule and
 * takes an instance from PoolService under the configured parent. It then sets the instance's
 * layer and sort orders, mirrors enemy units and wires the optional button to step through preview
 * animations. PutUnit hands the instance back to the pool under the same rule and clears it, so
 * the two calls go in pairs; the other members act on whatever unit is currently held.
 */
namespace Brimedor.Preview
{
    using System;

    using TrollsModel;
    using TrollsModel.Rules;
    using UnityEngine;
    using UnityEngine.Events;
    using UnityEngine.UI;

    [Serializable]
    public class UnitPreview : ContentPanel
    {
        #region Fields

        /// <summary>
        /// Kept after CreateUnit because PutUnit must return the instance to the pool under the
        /// same rule.
        /// </summary>
        private UnitRule unitRule;
        private UnitSettings unit;

        [SerializeField]
        private Transform parent;

        [SortingLayer]
        [SerializeField]
        private int sortingLayerID;

        [SerializeField]
        private int sortOrder;

        [Layer]
        [SerializeField]
        private int layerId;

        [SerializeField]
        private ButtonContent button;

        /// <summary>
        /// Passed as the preview animation index and advanced on each button click; nothing in this
        /// class resets it.
        /// </summary>
        private int currentAnimationIndex;

        #endregion

        #region Public Properties

        public bool HasUnit
        {
            get
            {
                return this.unit != null;
            }
        }

        public IAlpha MaterialEffect
        {
            get
            {
                return this.unit;
            }
        }

        #endregion

        #region Public Methods

        public void SetDecolor(float amount)
        {
            if (this.unit != null)
            {
                this.unit.SetDeColor(amount);
            }
        }

        public void CreateUnit(UpgradeRule upgradeRule)
        {
            // Non-unit upgrades are ignored and leave any currently held unit untouched.
            if (upgradeRule.Type != UpgradeType.Unit)
                return;

            this.unitRule = UnitService.GetRule(upgradeRule);
            if (this.unitRule == null)
            {
                Log.Error("Village", "Failed to find a troll named " + upgradeRule.UpgradedEntityName);
                return;
            }

            this.unit = PoolService.Get(this.unitRule, this.parent, new Vector3());
            if (this.unit == null)
            {
                Log.Error("Village", "Failed to find a unit prefab for " + upgradeRule.UpgradedEntityName);
                return;
            }

            this.unit.UpdateLayer(this.layerId);
            // The shadow takes sortOrder and the body sortOrder + 1 in the same sorting layer, so
            // the body draws over its shadow; with sortOrder 5 the shadow gets 5 and the body 6.
            this.unit.UpdateShadowSortOrder(this.sortingLayerID, this.sortOrder);
            this.unit.UpdateSortOrder(this.sortingLayerID, this.sortOrder + 1);
            this.unit.Preview = true;

            // Units on the Enemy side are mirrored on x so they face the other way.
            float side = this.unitRule.Side == UnitSide.Enemy ? -1 : 1;

            this.unit.transform.localScale = new Vector3(side, 1,1);

            if (this.button != null)
            {
                this.button.SetListener(OnButtonClicked);
            }
        }

        void OnButtonClicked()
        {
            // Post-increment: the first click plays index 0, the next 1, and so on.
            this.unit.PlayPreviewAnimation(this.currentAnimationIndex++, 1.0f, false, 0.0f);
        }

        public void PutUnit()
        {
            if (this.unit != null)
            {
                PoolService.Put(this.unitRule, this.unit);
                // Cleared so a repeated PutUnit does nothing and HasUnit turns false.
                this.unit = null;
            }
        }

        public void Celebrate()
        {
            if (this.unit != null)
            {
                this.unit.Celebrate(0);
            }
        }
        #endregion

        public void SetAlpha(float alpha)
        {
            this.unit.SetAlpha(alpha);
        }
    }
}
