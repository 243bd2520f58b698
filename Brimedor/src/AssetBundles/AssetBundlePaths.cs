/*
 * Turns a bundle filename into an address under the AssetBundles folder, choosing a Live or Dev
 * build folder and, for platform resources, a platform subfolder. Each public builder logs a null
 * or empty input but carries on, then passes its pieces to GetLocalPath or GetRemotePath, which
 * both fill the same four-slot format. The build folder comes from BuildFolder unless the caller
 * forces one. AbsoluteRemote addresses are prefixed with the URL from
 * AzureWebServiceClient.GetAzureResourceFolderUrl. Apart from the folder names, the string tables
 * are not read by these builders.
 */
using System.IO;

namespace AssetBundles
{
    /// <summary>
    /// Builds local and remote bundle addresses as folder + context + separator + filename.
    /// </summary>
    public class AssetBundlePaths
    {
        public const string MenuItemPath = "Brimedor/AssetBundles/";

        /// <summary>
        /// The slots are folder address, context, separator and filename; for example
        /// "AssetBundles/" + "Dev/Android" + "/" + "rules" gives "AssetBundles/Dev/Android/rules".
        /// </summary>
        private static readonly string AddressFormat = "{0}{1}{2}{3}";

        public static readonly string ContainingFolder = "AssetBundles";

        public static readonly string BundleManifestName = "AssetBundleManifest";

        public static readonly string ChecksumDataFilename = "Checksums";

        public static readonly string DefaultBranchName = "Main";

        public static readonly string[] BundleNames = new string[] { "rules", "localization" };

        public static readonly string[] PlatformNames = new string[] { "Android", "iOS", "WebGL", "WebPlayer", "Windows", "OSX" };

        /// <summary>
        /// Holds the same names as PlatformNames except WebGL and WebPlayer.
        /// </summary>
        public static readonly string[] ActivePlatformNames = new string[] { "Android", "iOS", "Windows", "OSX" };

        public static readonly string Android = "Android";

        public static readonly string IOS = "iOS";

        public static readonly string Windows = "Windows";

        /// <summary>
        /// The macOS platform segment is "OSX", matching the entry in PlatformNames.
        /// </summary>
        public static readonly string Mac = "OSX";

        public static readonly string WebPlayer = "WebPlayer";

        public static readonly string WebGL = "WebGL";

        public static readonly string DevBuildFolder = "Dev";

        public static readonly string LiveBuildFolder = "Live";

        /// <summary>
        /// Playing uses the Live folder, otherwise the Dev folder.
        /// </summary>
        public static string BuildFolder
        {
            get { return UnityEngine.Application.isPlaying ? LiveBuildFolder : DevBuildFolder; }
        }

        public static string GetPlatformSpecificResourceUrl(
            string platform,
            string filename = null,
            PathType pathType = PathType.RelativeRemote)
        {
            // Passes isLive false, so the folder follows BuildFolder.
            return GetPlatformSpecificResourceUrl(platform, false, filename, pathType);
        }

        /// <summary>
        /// Traced for platform "iOS", filename "rules", RelativeRemote and not playing: folder
        /// "Dev", context "Dev/iOS", result "AssetBundles/Dev/iOS/rules".
        /// </summary>
        public static string GetPlatformSpecificResourceUrl(
            string platform,
            bool isLive,
            string filename = null,
            PathType pathType = PathType.RelativeRemote)
        {
            // The log does not stop the call; a null platform concatenates as empty, giving a path
            // such as "AssetBundles/Dev//rules".
            Log.ErrorIf("AssetBundle", string.IsNullOrEmpty(platform), ErrorCode.NULL_ARGUMENT,
                "Platform string is null/empty!");
            // isLive can only force Live; false keeps the BuildFolder choice rather than forcing
            // Dev.
            string folderName = BuildFolder;
            if (isLive)
                folderName = LiveBuildFolder;
            string result = string.Empty;
            // Local paths use the OS separator, remote ones always use "/". An unknown path type
            // returns an empty string.
            if (pathType == PathType.AbsoluteLocal)
                result = GetLocalPath(ContainingFolder + Path.DirectorySeparatorChar,
                    folderName + Path.DirectorySeparatorChar + platform, filename);
            else if (pathType == PathType.AbsoluteRemote)
                result = GetRemotePath(AzureWebServiceClient.GetAzureResourceFolderUrl(),
                    ContainingFolder + "/" + folderName + "/" + platform, filename);
            else if (pathType == PathType.RelativeRemote)
                result = GetRemotePath(ContainingFolder + "/", folderName + "/" + platform, filename);
            return result;
        }

        /// <summary>
        /// Used for the manifest address in CustomAssetBundleManifest.LoadRemote, so the manifest
        /// sits beside the platform folders rather than inside one.
        /// </summary>
        public static string GetResourceUrl(
            string filename,
            PathType pathType = PathType.RelativeRemote)
        {
            // Execution continues after this log, so an empty filename yields a path ending in the
            // separator.
            Log.ErrorIf("AssetBundle", string.IsNullOrEmpty(filename), ErrorCode.NULL_ARGUMENT,
                "Filename string is null/empty!");
            // Unlike the platform variant, the folder has no platform segment, e.g.
            // "AssetBundles/Dev/AssetBundleManifest".
            string folderName = BuildFolder;
            string result = string.Empty;
            if (pathType == PathType.AbsoluteLocal)
                result = GetLocalPath(ContainingFolder + Path.DirectorySeparatorChar, folderName, filename);
            else if (pathType == PathType.AbsoluteRemote)
                result = GetRemotePath(AzureWebServiceClient.GetAzureResourceFolderUrl(),
                    ContainingFolder + "/" + folderName, filename);
            else if (pathType == PathType.RelativeRemote)
                result = GetRemotePath(ContainingFolder + "/", folderName, filename);
            return result;
        }

        /// <summary>
        /// Used when the folder must not follow play state; false while playing still gives "Dev",
        /// where the other overload would give "Live".
        /// </summary>
        public static string GetResourceUrl(
            string filename,
            bool forceLiveOrDev,
            PathType pathType = PathType.RelativeRemote)
        {
            Log.ErrorIf("AssetBundle", string.IsNullOrEmpty(filename), ErrorCode.NULL_ARGUMENT,
                "Filename string is null/empty!");
            string folderName = string.Empty;
            // True forces Live and false forces Dev, ignoring whether the game is playing.
            if (forceLiveOrDev)
                folderName = LiveBuildFolder;
            else
                folderName = DevBuildFolder;
            // As in the other builders, a path type outside the three handled ones returns this
            // empty string.
            string result = string.Empty;
            if (pathType == PathType.AbsoluteLocal)
                result = GetLocalPath(ContainingFolder + Path.DirectorySeparatorChar, folderName, filename);
            else if (pathType == PathType.AbsoluteRemote)
                result = GetRemotePath(AzureWebServiceClient.GetAzureResourceFolderUrl(),
                    ContainingFolder + "/" + folderName, filename);
            else if (pathType == PathType.RelativeRemote)
                result = GetRemotePath(ContainingFolder + "/", folderName, filename);
            return result;
        }

        private static string GetRemotePath(
            string folderAddress,
            string context,
            string relativeFilepath)
        {
            // A null filename formats as empty, leaving a trailing "/".
            return string.Format(AddressFormat, folderAddress, context, "/", relativeFilepath);
        }

        /// <summary>
        /// The result begins at ContainingFolder with no root prefix added here; on Windows
        /// "AssetBundles\" + "Live" + "\" + "Checksums" gives "AssetBundles\Live\Checksums".
        /// </summary>
        private static string GetLocalPath(
            string folderAddress,
            string context,
            string relativeFilepath)
        {
            // A null filename formats as empty here too, leaving a trailing OS separator.
            return string.Format(AddressFormat, folderAddress, context, Path.DirectorySeparatorChar,
                relativeFilepath);
        }
    }
}
