/*
 * Describes one asset bundle entry: its relative path, a numeric version and the major.minor
 * client build it belongs to. It answers whether that version is already in Unity's cache and
 * whether it matches the running client. Entries come from JSON or from Initialise, and the
 * computed properties are JsonIgnore so they are never serialized.
 */
using System;
using Newtonsoft.Json;
using UnityEngine;

namespace AssetBundles
{
    public class AssetBundleConfig
    {
        public string Path;

        public int Version;

        public string Client;

        public AssetBundleConfig()
        {
        }

        /// <summary>
        /// Stores all three values before any check, then logs each empty or negative one. The
        /// client string is clamped to major.minor, so '2.5.1' is stored as '2.5'.
        /// </summary>
        public void Initialise(string relativePath, int version, string clientVersion)
        {
            Path = relativePath;
            Version = version;
            Client = AssetBundleUtility.ClampVersionString(clientVersion);
            Log.ErrorIf("AssetBundle", string.IsNullOrEmpty(Path), ErrorCode.NULL_ARGUMENT,
                "Instantiated AssetBundleConfig with empty/null 'Path' value!");
            Log.ErrorIf("AssetBundle", Version < 0, ErrorCode.INVALID_ARGUMENT,
                "Instantiated AssetBundleConfig with negative 'Version' value!");
            Log.ErrorIf("AssetBundle", string.IsNullOrEmpty(Client), ErrorCode.NULL_ARGUMENT,
                "Instantiated AssetBundleConfig with empty/null 'Client' value!");
        }

        [JsonIgnore]
        public bool IsCached
        {
            get
            {
                // The cache is keyed by the absolute remote URL for the current platform plus
                // Version, so a copy cached under another version number counts as not cached.
                string platformName = AssetBundleUtility.GetPlatformName();
                string platformSpecificResourceUrl =
                    AssetBundlePaths.GetPlatformSpecificResourceUrl(platformName, Path, PathType.AbsoluteRemote);
                bool flag = Caching.IsVersionCached(platformSpecificResourceUrl, Version);
                return flag;
            }
        }

        [JsonIgnore]
        public bool IsClientCompatible
        {
            get
            {
                // Compares only major and minor; if either string fails to parse,
                // IsBuildVersionEqual logs it and this reports false.
                return AssetBundleUtility.IsBuildVersionEqual(
                    AssetBundleService.GetClientVersion(true),
                    Client);
            }
        }

        public override string ToString()
        {
            return string.Format("AssetBundle: Path '{0}', Version '{1}', Client '{2}'", Path, Version, Client);
        }
    }
}
