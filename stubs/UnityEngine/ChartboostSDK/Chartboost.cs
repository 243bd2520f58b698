// Stands in for the Chartboost ads SDK (ChartboostSDK). It never initialises and never caches a
// video, so none of its events is raised and no ad is ever ready.
using System;

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation IAPStore = new CBLocation("IAPStore");

        readonly string name;

        CBLocation(string name)
        {
            this.name = name;
        }

        public static CBLocation locationFromName(string name)
        {
            return new CBLocation(name);
        }

        public override string ToString()
        {
            return name;
        }
    }

    public static class Chartboost
    {
        public static event Action<bool> didInitialize;
        public static event Action<CBLocation> didCacheRewardedVideo;
        public static event Action<CBLocation> didDismissRewardedVideo;

        public static void cacheInterstitial(CBLocation location)
        {
        }

        public static void cacheRewardedVideo(CBLocation location)
        {
        }

        public static void showRewardedVideo(CBLocation location)
        {
            UnityEngine.Debug.Log("Chartboost: no video ready at " + location + ".");
        }
    }
}
