/*
 * Holds the downloaded bundle manifest: the client build it targets, a list of named branches that
 * each hold bundle configs, and per-platform checksums. Branch lookups fall back to the first
 * branch when a name or index is not found, so readers get some branch as long as the list is not
 * empty. BundleConfigs uses the branch that AssetBundleService names for this manifest, and
 * AreLatestBundlesCached checks each of its configs against Unity's cache. LoadRemote only starts
 * the download; the bytes arrive later through the callback.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace AssetBundles
{
    [Serializable]
    public class CustomAssetBundleManifest
    {
        public string Client;

        public List<AssetBundleManifestBranch> BundleBranches;

        public Dictionary<string, AssetBundlePlatformChecksum> Checksums;

        [JsonIgnore]
        public Dictionary<string, AssetBundleConfig> BundleConfigs
        {
            // Resolved again on every read, so two reads can see different branches. An empty
            // branch name is logged and replaced by the default branch name.
            get
            {
                string currentBranchName = AssetBundleService.GetCurrentBranchName(this);
                if (string.IsNullOrEmpty(currentBranchName))
                {
                    Log.Error("AssetBundle", ErrorCode.NULL_ARGUMENT, "Could not get current branch name");
                    currentBranchName = AssetBundlePaths.DefaultBranchName;
                }
                return GetNamedBranchOrDefault(currentBranchName).BundleConfigs;
            }
        }

        /// <summary>
        /// Linear search by exact, case-sensitive name; if names repeat, the first match wins. On a
        /// miss with createIfNull set, an empty branch with that name is appended; otherwise the
        /// miss is logged. The return value is null in both cases.
        /// </summary>
        public AssetBundleManifestBranch GetNamedBranch(string name, bool createIfNull = false)
        {
            Log.ErrorIf("AssetBundle", BundleBranches.IsNullOrEmpty(), ErrorCode.NULL_ARGUMENT,
                "There are no asset bundle branches");
            for (int i = 0; i < BundleBranches.Count; i++)
            {
                if (BundleBranches[i].Name == name)
                {
                    return BundleBranches[i];
                }
            }
            if (createIfNull)
            {
                AssetBundleManifestBranch assetBundleManifestBranch = new AssetBundleManifestBranch();
                BundleBranches.Add(assetBundleManifestBranch);
                assetBundleManifestBranch.BundleConfigs = new Dictionary<string, AssetBundleConfig>();
                assetBundleManifestBranch.Name = name;
            }
            else
            {
                Log.Error("AssetBundle", ErrorCode.NULL_ARGUMENT,
                    "No asset bundle branch called '" + name + "' exists in the manifest file.");
            }
            return null;
        }

        /// <summary>
        /// Calls GetNamedBranch without creation, so a miss is logged and then the first branch is
        /// used. An empty list makes the indexer throw.
        /// </summary>
        public AssetBundleManifestBranch GetNamedBranchOrDefault(string name)
        {
            AssetBundleManifestBranch namedBranch = GetNamedBranch(name);
            if (namedBranch != null)
            {
                return namedBranch;
            }
            return BundleBranches[0];
        }

        /// <summary>
        /// A negative index is logged and treated as 0. An index past the end is logged and
        /// replaced by the first branch, e.g. index 5 with three branches returns branch 0.
        /// </summary>
        public AssetBundleManifestBranch GetBranchAtIndex(int abBranchIndex)
        {
            Log.ErrorIf("AssetBundle", BundleBranches.IsNullOrEmpty(), ErrorCode.NULL_ARGUMENT,
                "There are no Asset Bundle Branches defined in the asset bundle manifest");
            if (abBranchIndex < 0)
            {
                Log.Error("AssetBundle", ErrorCode.INDEX_OUT_OF_RANGE,
                    "Tried to find branch at index -1... Defaulted to 0 - A branch");
                abBranchIndex = 0;
            }
            AssetBundleManifestBranch result;
            if (BundleBranches.TryGetItemAtIndex(abBranchIndex, out result))
            {
                return result;
            }
            Log.Error("AssetBundle", ErrorCode.NULL_ARGUMENT, "No AB branch exists at index: " + abBranchIndex);
            return BundleBranches[0];
        }

        /// <summary>
        /// Returns false at the first config that is not cached, and true for an empty set. Each
        /// BundleConfigs access in the loop resolves the current branch again.
        /// </summary>
        public bool AreLatestBundlesCached()
        {
            Log.ErrorIf("AssetBundle", BundleConfigs == null, ErrorCode.NULL_ARGUMENT, "Asset bundle configs are null");
            foreach (string current in BundleConfigs.Keys)
            {
                if (!BundleConfigs[current].IsCached)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Builds the manifest URL relative to the remote root and starts a GET coroutine on the
        /// client. A true result only means the request was started; false means no URL could be
        /// built and the callback will not run.
        /// </summary>
        public static bool LoadRemote(AzureWebServiceClient client,
            Action<bool, byte[]> manifestDownloadedCallback)
        {
            string resourceUrl = AssetBundlePaths.GetResourceUrl(
                AssetBundlePaths.BundleManifestName,
                PathType.RelativeRemote);
            if (string.IsNullOrEmpty(resourceUrl))
            {
                Log.Error("AssetBundle", ErrorCode.NULL_ARGUMENT, "Could get remote manifest, address was null");
                return false;
            }
            client.StartCoroutine(
                client.Get(resourceUrl, AzureWebServiceClient.ContentType.JSON, manifestDownloadedCallback));
            return true;
        }
    }
}
