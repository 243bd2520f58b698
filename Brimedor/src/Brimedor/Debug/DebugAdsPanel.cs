/*
 * Builds a debug panel with a button that requests a video ad and, for each ad network in the
 * current video config, a status label and a toggle that writes straight to that network's Enabled
 * flag. Labels and toggle states are read once when the components are created.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Brimedor.Debug
{
    using Object = UnityEngine.Object;

    public class DebugAdsPanel : AbstractDebugComponentPanel<DebugAdsPanel>
    {
        #region Protected Methods
        protected override void CreateComponents()
        {
            AddSettingsButton("Show Video Ad", () => Singleton<AdService>.Instance.ShowVideoAd("Debug.Ads", null));

            AddLabel(string.Empty, string.Empty);

            for (int i = 0; i < Singleton<AdService>.Instance.CurrentVideoConfig.Count; i++)
            {
                IAd adNetwork = Singleton<AdService>.Instance.CurrentVideoConfig[i];
                AddLabel(string.Empty, string.Concat(adNetwork.AdNetwork, ": ", adNetwork.IsVideoAdsAvailable ? "Video Ad" : "No Video Ad"));
                // The lambda captures adNetwork, which is declared inside the loop body, so each
                // toggle changes its own network.
                AddToggle("Enabled", networkEnabled => OnEnableToggled(adNetwork, networkEnabled), adNetwork.Enabled);
            }
        }
        #endregion

        #region Private Methods
        private void OnEnableToggled(IAd adNetwork, bool networkEnabled)
        {
            adNetwork.Enabled = networkEnabled;
        }
        #endregion
    }
}
