/*
 * Serializable named branch of the bundle manifest, mapping string keys to AssetBundleConfig
 * entries.
 */
using System;
using System.Collections.Generic;

namespace AssetBundles
{
    [Serializable]
    public class AssetBundleManifestBranch
    {
        public string Name;

        public Dictionary<string, AssetBundleConfig> BundleConfigs;
    }
}
