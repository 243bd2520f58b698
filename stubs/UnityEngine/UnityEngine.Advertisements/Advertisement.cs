// Stands in for Unity Ads (UnityEngine.Advertisements). No ad is ever ready unless a test sets
// Advertisement.Ready itself; then Show plays it at once and reports it finished.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Finished
    }

    public class ShowOptions
    {
        public string gamerSid { get; set; }
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        /// <summary>
        /// Set only by a test: whether an ad is ready once initialised. Nothing here sets it.
        /// </summary>
        public static bool Ready { get; set; }

        public static bool isSupported
        {
            get { return true; }
        }

        public static bool isInitialized { get; private set; }

        public static void Initialize(string gameId)
        {
            isInitialized = true;
            Debug.Log("Advertisement: initialised; no ad is ready.");
        }

        public static bool IsReady(string placementId)
        {
            return isInitialized && Ready;
        }

        /// <summary>
        /// An ad that isn't ready reports Failed.
        /// </summary>
        public static void Show(string placementId, ShowOptions options)
        {
            ShowResult result = IsReady(placementId) ? ShowResult.Finished : ShowResult.Failed;
            Debug.Log("Advertisement: " + placementId + " shown: " + result);
            if (options.resultCallback != null)
            {
                options.resultCallback(result);
            }
        }
    }
}
