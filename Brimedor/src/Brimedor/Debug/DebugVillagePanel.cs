/*
 * Debug panel handlers that copy chosen values into the shared DebugSettings singleton or into
 * static delay fields, and open a league group page in the browser.
 */
using System.Collections.Generic;

using UnityEngine;

namespace Brimedor.Debug
{
    public class DebugVillagePanel : AbstractDebugComponentPanel<DebugVillagePanel>
    {
        public DebugVillagePanel()
        {
        }

        public void OnDisable()
        {
            // Clearing Initialized and destroying the items means the next enable starts from an
            // uninitialized panel.
            Initialized = false;

            DestroyItems();
        }

        protected override void CreateComponents()
        {
        }

        private void UpgradeNameCallback(int arg0)
        {
            // The dropdown index goes straight into this name list, so the options must follow the
            // order of Upgrades.CurrentUpgrades; an index past its end throws.
            var upgradeNames = new List<string>(Upgrades.CurrentUpgrades.CreateList(u => u.UpgradeName));
            Singleton<DebugSettings>.Instance.StartUpgradeName = upgradeNames[arg0];
        }

        private void PushTypeCallback(int arg0)
        {
            // The index is cast straight to the enum, so option order must match the enum's
            // underlying values.
            var pushType = (TrollsModel.Push.PushType) arg0;
            Singleton<DebugSettings>.Instance.StartPushType = pushType;
        }

        private void OnServerDelay(string arg0)
        {
            // When the text does not parse, TryParse writes 0 into the field, so bad input turns
            // the delay off instead of keeping the old value; the scene delay below works the same
            // way.
            float.TryParse(arg0, out RestTools.DebugDelay);
        }

        private void OnSceneDelay(string arg0)
        {
            float.TryParse(arg0, out SceneService.DebugDelay);
        }

        private static void ViewLeagueGroup()
        {
            string leagueGroupId = League.Id;
            Application.OpenURL(RestTools.BaseUrl + "ViewLeagueGroup?LeagueGroupId=" + leagueGroupId);
        }
    }
}
