/*
 * Keeps at most one pooled gizmo per village entity and decides when it is created, opened, closed
 * and returned to the pool. A gizmo is created when an upgrade or campaign starts, or when an
 * entity with an upgrade is selected. It is opened on selection and closed when the selection
 * moves away or the upgrade completes. Returning it to the pool waits 0.1 seconds. closingGizmos
 * holds gizmos during that wait, and reopening one removes it from the set so the pending
 * coroutine leaves it alone. The tutorial methods point arrows at buttons on the selected entity's
 * gizmo.
 */
using System.Collections;
using System.Collections.Generic;
using JetBrains.Annotations;
using Brimedor.Tutorial;
using TrollsModel.Rules;
using TrollsModel.TutorialRules;
using UnityEngine;

namespace Brimedor.Village {
    public class VillageGizmoManager : Singleton<VillageGizmoManager> {
        [SerializeField]
        private Transform content;

        [SerializeField]
        private GameObject gizmoPrefab;

        [SerializeField]
        private Camera gizmoCamera;

        /// <summary>
        /// Gizmos whose close delay is running. A gizmo goes back to the pool only if it is still
        /// in this set when the delay ends.
        /// </summary>
        private readonly HashSet<VillageEntityGizmo> closingGizmos = new HashSet<VillageEntityGizmo>();

        /// <summary>
        /// Removing each handler before adding it keeps a single subscription if Initialize runs
        /// more than once.
        /// </summary>
        protected override void Initialize() {
            Singleton<VillageEntityPanel>.Instance.AddSelectionChanged(SelectionChanged);
            Upgrades.UpgradeStarted -= UpgradeStarted;
            Upgrades.UpgradeStarted += UpgradeStarted;
            Upgrades.UpgradeCompleted -= UpgradeCompleted;
            Upgrades.UpgradeCompleted += UpgradeCompleted;
        }

        /// <summary>
        /// Starts the delayed removal for every village entity that has both a gizmo and an
        /// upgrade.
        /// </summary>
        private void OnButtonPanelToggle(bool arg0) {
            var villageEntities = Singleton<VillageEntityPanel>.Instance.VillageEntities;
            for (int i = 0; i < villageEntities.Count; i++) {
                var villageEntity = villageEntities[i];
                if (villageEntity != null && villageEntity.Gizmo != null) {
                    RemoveOldGizmo(villageEntity);
                }
            }
        }

        /// <summary>
        /// Completion closes the gizmo even while its entity is still selected. The entity is
        /// looked up from the upgrade and may not be found.
        /// </summary>
        private void UpgradeCompleted(Upgrade obj) {
            var entity = Singleton<VillageEntityPanel>.Instance.FindVillageEntity(obj);
            if (entity != null && entity.Gizmo != null) {
                StartCoroutine(RemoveGizmo(entity));
            }
        }

        public void CampaignStarted(VillageEntity entity) {
            AddGizmo(entity);
        }

        public void UpgradeStarted(VillageEntity entity) {
            AddGizmo(entity);
        }

        /// <summary>
        /// Handler for Upgrades.UpgradeStarted; the public overload above takes the entity
        /// directly.
        /// </summary>
        private void UpgradeStarted(Upgrade data) {
            AddGizmo(data);
        }

        private void SelectionChanged(VillageEntity old, VillageEntity selectedEntity) {
            // Reselecting the same entity while it has a gizmo changes nothing, so an open gizmo
            // is not closed and reopened.
            if (old == selectedEntity && old != null && old.Gizmo != null) {
                return;
            }

            RemoveOldGizmo(old);
            OpenNewGizmo(selectedEntity);
        }

        private void RemoveOldGizmo(VillageEntity old) {
            // Entities without an upgrade keep their gizmo when deselected.
            if (old != null && old.Gizmo != null && old.Upgrade != null) {
                StartCoroutine(RemoveGizmo(old));
            }
        }

        private void OpenNewGizmo(VillageEntity selectedEntity) {
            if (selectedEntity != null) {
                // Campaign, shop and coming-soon entities get no gizmo opened on selection, even
                // if one already exists.
                if (selectedEntity.IsCampaign) {
                    return;
                }

                if (selectedEntity.IsShop) {
                    return;
                }

                if (selectedEntity.ComingSoon) {
                    return;
                }

                // no gizmo exists, create a new one
                if (selectedEntity.Upgrade != null && selectedEntity.Gizmo == null) {
                    AddGizmo(selectedEntity);
                }

                // This also covers a gizmo created earlier, for example by UpgradeStarted, or one
                // whose close delay is running. Taking it out of closingGizmos cancels its return
                // to the pool.
                if (selectedEntity.Gizmo != null) {
                    closingGizmos.Remove(selectedEntity.Gizmo);
                    selectedEntity.Gizmo.Open();
                }
            }
        }

        private void AddGizmo(Upgrade obj) {
            var entity = Singleton<VillageEntityPanel>.Instance.FindVillageEntity(obj);
            AddGizmo(entity);
        }

        private void AddGizmo(VillageEntity villageEntity) {
            // Does nothing for an entity that was not found or that already owns a gizmo.
            if (villageEntity != null && villageEntity.Gizmo == null) {
                villageEntity.Gizmo = CreateGizmo(villageEntity);
            }
        }

        private VillageEntityGizmo CreateGizmo(VillageEntity entity) {
            var go = PoolService.Get<VillageEntityGizmo>(gizmoPrefab, content);
            // The entity is assigned before OnSpawn, so the gizmo already has it while spawning.
            go.VillageEntity = entity;
            go.OnSpawn();
            return go;
        }

        /// <summary>
        /// Example: deselecting at t=0 closes the gizmo and adds it to closingGizmos. Reselecting
        /// at t=0.05 removes it from the set, so the check at t=0.1 fails and the gizmo stays with
        /// its entity.
        /// </summary>
        private IEnumerator RemoveGizmo(VillageEntity entity) {
            var gizmo = entity.Gizmo;
            closingGizmos.Add(gizmo);
            gizmo.Close();
            yield return new WaitForSeconds(0.1f);
            // Checked again because the gizmo may have been cleared or reopened during the wait.
            if (closingGizmos.Remove(gizmo) && entity.Gizmo == gizmo) {
                PoolService.Put(gizmoPrefab, entity.Gizmo.GameObject);
                entity.Gizmo = null;
            }
        }

        /// <summary>
        /// Only the selected entity is considered, and only when its name matches the action's
        /// entity. Otherwise no arrow is shown.
        /// </summary>
        public void ShowArrowAtUpgradeButton(TrollsModel.TutorialRules.TutorialActionRule action, string textKey) {
            var entity = VillageEntityPanel.SelectedEntity;
            if (entity != null && entity.Name == action.Entity) {
                var gizmo = entity.Gizmo;
                if (gizmo != null && gizmo.UpgradeButton != null) {
                    // At level 0 the arrow goes to the build button; at higher levels it goes to
                    // the upgrade button.
                    if (entity.Upgrade.Level > 0) {
                        gizmo.UpgradeButton.ShowTutorial(gizmoCamera, action, textKey);
                    } else {
                        gizmo.BuildButton.ShowTutorial(gizmoCamera, action, textKey);
                    }

                }
            }
        }

        /// <summary>
        /// Uses the same selection and name matching as the upgrade-button arrow.
        /// </summary>
        public void ShowArrowAtSpeedupButton(TutorialActionRule action, string textKey) {
            var entity = VillageEntityPanel.SelectedEntity;
            if (entity != null && entity.Name == action.Entity) {
                var gizmo = entity.Gizmo;
                if (gizmo != null && gizmo.SpeedupButton != null) {
                    gizmo.SpeedupButton.ShowTutorial(gizmoCamera, action, textKey);
                }
            }
        }

        public void ShowArrowAtBarracksButton(TutorialActionRule action, string textKey) {
            var entity = VillageEntityPanel.SelectedEntity;
            if (entity != null && entity.Name == action.Entity) {
                var gizmo = entity.Gizmo;
                if (gizmo != null && gizmo.BarracksButton != null) {
                    gizmo.BarracksButton.ShowTutorial(gizmoCamera, action, textKey);
                }
            }
        }

        public void ShowArrowAtWizardTowerButton(TutorialActionRule action, string textKey) {
            var entity = VillageEntityPanel.SelectedEntity;
            if (entity != null && entity.Name == action.Entity) {
                var gizmo = entity.Gizmo;
                if (gizmo != null && gizmo.WizardTowerButton != null) {
                    gizmo.WizardTowerButton.ShowTutorial(gizmoCamera, action, textKey);
                }
            }
        }
    }

}
