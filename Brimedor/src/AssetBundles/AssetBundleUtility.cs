/*
 * Static helpers for asset bundles: they map a Unity runtime platform to the platform name used in
 * bundle paths, and they read and compare build version strings. Comparisons first clamp both
 * strings to their first two dot-separated parts and then parse them with System.Version, so only
 * major and minor matter. The comparison methods log a parse failure and return false instead of
 * throwing. GetMajorVersion and GetMinorVersion throw FormatException on null, empty or dotless
 * input.
 */
using System;
using UnityEngine;

namespace AssetBundles
{
    public class AssetBundleUtility
    {
        public const string BundlesOutputPath = "AssetBundles";

        /// <summary>
        /// Uses the platform the player is currently running on.
        /// </summary>
        public static string GetPlatformName()
        {
            return GetPlatformForAssetBundles(Application.platform);
        }

        public static string GetPlatformName(RuntimePlatform buildTarget)
        {
            return GetPlatformForAssetBundles(buildTarget);
        }

        /// <summary>
        /// Only Android, iOS, WebGL, Windows and macOS players are mapped; any other platform,
        /// including the editor ones, yields null.
        /// </summary>
        private static string GetPlatformForAssetBundles(RuntimePlatform platform)
        {
            string result;
            switch (platform)
            {
                case RuntimePlatform.Android:
                    result = AssetBundlePaths.Android;
                    break;
                case RuntimePlatform.IPhonePlayer:
                    result = AssetBundlePaths.IOS;
                    break;
                case RuntimePlatform.WebGLPlayer:
                    result = AssetBundlePaths.WebGL;
                    break;
                case RuntimePlatform.WindowsPlayer:
                    result = AssetBundlePaths.Windows;
                    break;
                case RuntimePlatform.OSXPlayer:
                    result = AssetBundlePaths.Mac;
                    break;
                default:
                    result = null;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Returns the integer before the first dot, e.g. '3.7' gives 3. int.Parse throws if that
        /// part is not a number.
        /// </summary>
        public static int GetMajorVersion(string versionStr)
        {
            if (string.IsNullOrEmpty(versionStr))
            {
                throw new FormatException("Could not get Major Version Int from version string. Value was null");
            }
            if (versionStr.Contains("."))
            {
                string value = versionStr.Substring(0, versionStr.IndexOf("."));
                return int.Parse(value);
            }
            throw new FormatException("Could not get Major Version Int from version string. Invalid version: " +
                                      versionStr);
        }

        /// <summary>
        /// Parses everything after the first dot, e.g. '3.7' gives 7. The input must have exactly
        /// one dot, because a remainder such as '7.1' does not parse as an int.
        /// </summary>
        public static int GetMinorVersion(string versionStr)
        {
            if (string.IsNullOrEmpty(versionStr))
            {
                throw new FormatException("Could not get Minor Version Int from version string. Value was null");
            }
            if (versionStr.Contains("."))
            {
                string value = versionStr.Remove(0, versionStr.IndexOf(".") + 1);
                return int.Parse(value);
            }
            throw new FormatException("Could not get Minor Version Int from version string. Invalid version: " +
                                      versionStr);
        }

        /// <summary>
        /// Cuts a version down to major.minor by taking the lengths of the first two parts plus the
        /// dot between them. For example, '10.25.7' splits into three parts, so the first 2 + 1 + 2
        /// = 5 characters give '10.25'. Strings with two or fewer parts come back unchanged, and
        /// null or empty input is logged and returned as is.
        /// </summary>
        public static string ClampVersionString(string versionStr)
        {
            if (string.IsNullOrEmpty(versionStr))
            {
                Log.Error("AssetBundleUtility", ErrorCode.NULL_ARGUMENT,
                    "Could not clamp version string. Value was null");
                return versionStr;
            }
            string[] array = versionStr.Split(new char[]
            {
                '.'
            });
            if (array.Length <= 2)
            {
                return versionStr;
            }
            string result = versionStr.Substring(0, array[0].Length + 1 + array[1].Length);
            return result;
        }

        /// <summary>
        /// Equality on major.minor only: '1.2.9' and '1.2' are equal after clamping. A null or
        /// unparsable string, or a single part such as '1', makes System.Version throw; this is
        /// logged and reported as false.
        /// </summary>
        public static bool IsBuildVersionEqual(string versionStr, string otherVersionStr)
        {
            bool result;
            try
            {
                Version v = new Version(ClampVersionString(versionStr));
                Version v2 = new Version(ClampVersionString(otherVersionStr));
                result = v == v2;
            }
            catch (Exception ex)
            {
                Log.Error("AssetBundleUtility", ErrorCode.INVALID_ARGUMENT,
                    string.Format("Failed to parse major+minor versions: {0}, {1} \n", versionStr, otherVersionStr) +
                    ex.Message);
                result = false;
            }
            return result;
        }

        /// <summary>
        /// True when the first version is newer. System.Version compares numerically, so '1.10' is
        /// ahead of '1.9'. On a parse failure both Ahead and Behind return false, which must not be
        /// read as equality.
        /// </summary>
        public static bool IsBuildVersionAhead(string versionStr, string otherVersionStr)
        {
            bool result;
            try
            {
                Version v = new Version(ClampVersionString(versionStr));
                Version v2 = new Version(ClampVersionString(otherVersionStr));
                result = v > v2;
            }
            catch (Exception ex)
            {
                Log.Error("AssetBundleUtility", ErrorCode.INVALID_ARGUMENT,
                    string.Format("Failed to parse major+minor versions: {0}, {1} \n", versionStr, otherVersionStr) +
                    ex.Message);
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Same clamping and parsing as IsBuildVersionAhead with the comparison reversed, and also
        /// false on a parse failure.
        /// </summary>
        public static bool IsBuildVersionBehind(string versionStr, string otherVersionStr)
        {
            bool result;
            try
            {
                Version v = new Version(ClampVersionString(versionStr));
                Version v2 = new Version(ClampVersionString(otherVersionStr));
                result = v < v2;
            }
            catch (Exception ex)
            {
                Log.Error("AssetBundleUtility", ErrorCode.INVALID_ARGUMENT,
                    string.Format("Failed to parse major+minor versions: {0}, {1} \n", versionStr, otherVersionStr) +
                    ex.Message);
                result = false;
            }
            return result;
        }
    }
}
