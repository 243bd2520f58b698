/*
 * Sets up a village entity that leads to a campaign. On creation it requires a campaign name and
 * rule, registers a gizmo with VillageGizmoManager, and adds a pooled padlock icon while Levels
 * reports the campaign unavailable. While enabled, it rechecks the padlock each time an upgrade is
 * collected.
 */
using System;
using JetBrains.Annotations;
using Brimedor.Tutorial;
using TrollsModel.Rules;
using UnityEngine;

namespace Brimedor.Village {
    public class VillagePortalEntity : VillageEntity {
        /// <summary>
        /// Both fields are set by AddPadlockIcon and cleared together by RemovePadlockIcon. The
        /// prefab is kept so the icon returns to its own pool.
        /// </summary>
        private GameObject padlockIcon;
        private GameObject padlockIconPrefab;
        
        public override void Create() {
            base.Create();

            if (String.IsNullOrEmpty(CampaignName)) {
                Log.ErrorNullRef("Village", "CampaignName " + this, this);
                return;
            }

            var campaignRule = CampaignRule;
            if (campaignRule == null) {
                Log.WarnNullRef("Village", "CampaignRule (" + CampaignName + ")", this);
                return;
            }

            // Reached only when both the campaign name and the campaign rule exist.
            VillageGizmoManager.Instance.CampaignStarted(this);

            // display padlock icon if the campaign is not fully available (e.g. the current stage has not 
            // been completed yet)
            if (!Levels.IsCampaignAvailable(CampaignRule)) {
                AddPadlockIcon();
            }
        }

        [UsedImplicitly]
        public void OnEnable() {
            // Removing the handler first keeps a single subscription across repeated enables.
            Upgrades.UpgradeCollected -= OnUpgradeCollected;
            Upgrades.UpgradeCollected += OnUpgradeCollected;
        }

        [UsedImplicitly]
        public void OnDisable() {
            Upgrades.UpgradeCollected -= OnUpgradeCollected;
        }

        private void OnUpgradeCollected(Upgrade updatedUpgrade) {
            // the campaign progress may have changed, so we need to 
            // recheck whether the padlock is still needed
            RemovePadlockIcon();

            if (CampaignRule == null) {
                return;
            }

            if (!Levels.IsCampaignAvailable(CampaignRule)) {
                AddPadlockIcon();
            }
        }

        private void AddPadlockIcon() {
            padlockIconPrefab = Singleton<VillageEntityPanel>.Instance.PadlockIconPrefab;
            if (padlockIconPrefab == null) {
                Log.WarnNullRef("Village", "Prefab for", this);
                return;
            }
            padlockIcon = PoolService.Get(padlockIconPrefab, PadlockPoint);
        }

        private void RemovePadlockIcon() {
            // Does nothing when no icon is present, so it is safe to call on every upgrade
            // collected.
            if (padlockIcon != null && padlockIconPrefab != null) {
                PoolService.Put(padlockIconPrefab, padlockIcon);
                padlockIcon = null;
                padlockIconPrefab = null;
            }
        }

        public override void Destroy() {
            base.Destroy();
            // After the base cleanup, the whole game object is destroyed rather than pooled.
            Destroy(GameObject);
        }
    }
}
