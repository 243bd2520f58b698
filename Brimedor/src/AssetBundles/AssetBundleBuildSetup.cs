/*
 * Holds asset bundle build and load switches as a ScriptableObject asset, read at runtime through
 * Load, which loads it from Resources once and keeps it in a static cache.
 */
using UnityEngine;

namespace AssetBundles {
    public class AssetBundleBuildSetup : ScriptableObject {

        [SerializeField]
        public bool DisableAssetBundlesInEditor;

        [SerializeField]
        public string TargetBranchName;

        [SerializeField]
        public bool AutomaticBranching;

        [SerializeField]
        public bool LocalBundleData;

        [SerializeField]
        public bool LiveServerBundleData;

        [SerializeField]
        public bool NeverGoingToGiveUp;

        private const string BuildSetupResource = "AssetBundles/AssetBundleBuildSetup";

        private static AssetBundleBuildSetup cache;

        /// <summary>
        /// Unity calls Reset when the asset is created or reset in the inspector; the defaults use
        /// local bundle data, keep live server data off and disable bundles in the editor.
        /// </summary>
        public void Reset() {
            LocalBundleData = true;
            AutomaticBranching = true;
            NeverGoingToGiveUp = true;

            LiveServerBundleData = false;

            DisableAssetBundlesInEditor = true;
        }

        /// <summary>
        /// Returns the cached instance; if the resource is missing the result is null and cache
        /// stays null, so the next call tries the load again.
        /// </summary>
        public static AssetBundleBuildSetup Load() {
            if (cache == null) {
                cache = (AssetBundleBuildSetup)Resources.Load(BuildSetupResource);
                if (cache != null) {
                    return cache;
                }
            }
            return cache;
        }
    }
}
