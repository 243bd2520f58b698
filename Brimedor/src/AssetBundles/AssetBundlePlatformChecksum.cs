/*
 * Serializable checksum table for one platform, mapping string keys to unsigned 32-bit values.
 */
using System;
using System.Collections.Generic;

namespace AssetBundles
{
    [Serializable]
    public class AssetBundlePlatformChecksum
    {
        public string PlatformName;

        public Dictionary<string, uint> BundleChecksums;
    }
}
