/*
 * Adapts the AdMob network to the IAd interface used by AdService, reporting its capabilities and
 * availability and turning ad unit ids into game events. Two static unit ids drive this, one for
 * interstitials and one for video. The private handlers compare an incoming id against them to
 * decide which availability flag to set or which AdService event to fire. Initialize only marks
 * the service initialized, and IsSupported reports false.
 */
using System.Runtime.CompilerServices;
using TrollsModel.Ads;
using UnityEngine;

public class AdMobService : IAd
{
    private const string LogId = "Ads.AdMob";

    public AdMobService()
    {
    }

    public bool Enabled { get; set; }

    public AdNetwork AdNetwork
    {
        get
        {
            return AdNetwork.AdMob;
        }
    }

    public bool IsSupported
    {
        get
        {
            return false;
        }
    }

    public bool HasInterstitialCapability
    {
        get
        {
            // Interstitials count as possible whenever an interstitial unit id is set; a null id
            // turns the capability off.
            return !(Image == null);
        }
    }

    public bool HasVideoAdsCapability
    {
        get
        {
            return !(Video == null);
        }
    }

    public bool HasOfferwallCapability
    {
        get
        {
            return false;
        }
    }

    /// <summary>
    /// Starts false and becomes true only when ReceivedAd sees the interstitial unit id; nothing
    /// here sets it back to false.
    /// </summary>
    public bool IsInterstitialAvailable
    {
        get;
        private set;
    }

    public bool IsVideoAdsAvailable
    {
        get;
        private set;
    }

    public bool IsOfferwallAvailable
    {
        get
        {
            return false;
        }
    }

    public bool IsInitialized
    {
        get;
        private set;
    }

    public bool HasManagerComponent
    {
        get
        {
            return false;
        }
    }

    public string ManagerComponentName
    {
        get
        {
            return null;
        }
    }

    /// <summary>
    /// Routes a dismissal to the matching AdService event: the video id fires FireVideoFinished,
    /// the interstitial id fires FireInterstitialFinished, and any other id is ignored. The video
    /// check runs first, so if both ids were equal only the video event would fire.
    /// </summary>
    private void DismissingAd(string id)
    {
        if (id == Video)
        {
            Singleton<AdService>.Instance.FireVideoFinished();
        }
        else if (id == Image)
        {
            Singleton<AdService>.Instance.FireInterstitialFinished();
        }
    }

    public void Initialize()
    {
        IsInitialized = true;
    }

    private void LeavingApplication(string id)
    {
    }

    /// <summary>
    /// Marks the ad type whose unit id matches as available; an unknown id changes nothing.
    /// </summary>
    private void ReceivedAd(string id)
    {
        if (id == Video)
        {
            IsVideoAdsAvailable = true;
        }
        else if (id == Image)
        {
            IsInterstitialAvailable = true;
        }
    }

    private void ShowOverlay(string id)
    {
    }

    public void ShowVideoAd(string locationId)
    {
    }

    public void RequestGoldReward()
    {
    }

    public void ShowInterstitialAd(string locationId)
    {
    }

    public void ShowOfferwall()
    {
    }

    public void _OnApplicationPause(bool isPaused)
    {
    }

    public void _OnDestroy()
    {
    }

    /// <summary>
    /// Static, so every instance compares against the same unit ids.
    /// </summary>
    private static string Image = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";

    private static string Video = "YOUR_ADMOB_VIDEO_UNIT_ID";
}
