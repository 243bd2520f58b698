/*
 * Adapts Unity Ads to IAd and reads support, readiness and initialization straight from
 * Advertisement on every access. Initialize only starts the SDK when it is supported and not yet
 * initialized. ShowVideoAd ignores its locationId and plays the fixed "video" placement tagged
 * with LoginSettings.PlayerId. It does nothing if that placement isn't ready.
 */
using TrollsModel.Ads;
using UnityEngine;
using UnityEngine.Advertisements;


public class UnityAdService : IAd
{
    private const string VideoPlacementId = "video";

    private const string appKey = "YOUR_UNITY_ADS_GAME_ID";

    public UnityAdService()
    {
        Enabled = true;
    }

    public bool Enabled { get; set; }

    public AdNetwork AdNetwork => AdNetwork.UnityAds;

    public bool IsSupported => Advertisement.isSupported;

    public bool IsVideoAdsAvailable => Advertisement.IsReady(VideoPlacementId);

    public bool IsInitialized => Advertisement.isInitialized;

    public void Initialize()
    {
        if (IsSupported)
        {
            if (!IsInitialized)
            {
                Advertisement.Initialize(appKey);
            }
        }
    }

    public void ShowVideoAd(string locationId)
    {
        if (!Advertisement.IsReady(VideoPlacementId))
        {
            return;
        }

        var options = new ShowOptions
        {
            gamerSid = LoginSettings.PlayerId,
            resultCallback = OnVideoShown
        };

        Advertisement.Show(VideoPlacementId, options);
    }

    private void OnVideoShown(ShowResult result)
    {
        // The ShowResult is not inspected, so finished, skipped and failed shows all report a
        // finished video to AdService.
        Singleton<AdService>.Instance.FireVideoFinished();
    }
}
