/*
 * Adapts Chartboost rewarded videos to IAd and tracks readiness through SDK callbacks rather than
 * polling. Initialize subscribes the handlers. Once the SDK reports initialization, a rewarded
 * video is cached for the IAPStore location, and the cache callback marks video ads available.
 * Dismissing a video clears availability, re-caches for the same location and tells AdService the
 * video finished, so the next video is loaded right after each showing.
 */
using ChartboostSDK;
using TrollsModel.Ads;

public class ChartboostAdService : IAd
{
    private const string appId = "YOUR_CHARTBOOST_APP_ID";
    private const string appSignature = "YOUR_CHARTBOOST_APP_SIGNATURE";

    private const string Identifier = "Ads.Chartboost";
    public ChartboostAdService()
    {
        Enabled = true;
    }

    public bool Enabled { get; set; }

    public AdNetwork AdNetwork => AdNetwork.Chartboost;

    public bool IsSupported => true;

    public bool IsVideoAdsAvailable { get; private set; }

    public bool IsInitialized { get; private set; }

    public void Initialize()
    {
        Chartboost.didCacheRewardedVideo += OnDidCacheRewardedVideo;

        // Removing before adding keeps a single subscription for these two handlers if Initialize
        // runs more than once.
        Chartboost.didDismissRewardedVideo -= OnDidFinishRewardedVideoEvent;
        Chartboost.didDismissRewardedVideo += OnDidFinishRewardedVideoEvent;

        Chartboost.didInitialize -= OnInitializedSDK;
        Chartboost.didInitialize += OnInitializedSDK;

    }

    public void CacheInterstitial(string locationId)
    {
        Chartboost.cacheInterstitial(CBLocation.locationFromName(locationId));
    }

    public void ShowVideoAd(string locationId)
    {
        Singleton<AdService>.Instance.ToggleMusic(true);
        Chartboost.showRewardedVideo(CBLocation.locationFromName(locationId));
    }

    private void OnInitializedSDK(bool success)
    {
        // The success flag is not read, so IsInitialized becomes true and caching is attempted
        // even when initialization reports failure.
        IsInitialized = true;

        Chartboost.cacheRewardedVideo(CBLocation.IAPStore);
    }

    private void OnDidCacheRewardedVideo(CBLocation location)
    {
        IsVideoAdsAvailable = true;
    }

    private void OnDidFailToLoadRewardedVideoEvent(string location, string error)
    {
        IsVideoAdsAvailable = false;
    }

    private void OnDidFinishRewardedVideoEvent(CBLocation location)
    {
        IsVideoAdsAvailable = false;
        Chartboost.cacheRewardedVideo(location);
        Singleton<AdService>.Instance.FireVideoFinished();
    }
}
