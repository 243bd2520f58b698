/*
 * IAd implementation for the Microsoft network that reports interstitial and video support with
 * constant availability, and no offerwall. IsSupported is false, and Initialize only sets
 * IsInitialized. AdLoadedEvent passes every load on to AdService as an interstitial finish. Banner
 * ids use MicrosoftAdService.AdUnitEnum, and this class has its own static GoldAwardedEvent,
 * separate from the one on MicrosoftAdService.
 */
using System;
using System.Runtime.CompilerServices;
using TrollsModel.Ads;

public class MetroAdService : IAd
{
    private const string goldBoughtSound = "sfx_gui_gold_buy";

    public MetroAdService()
    {
    }

    /// <summary>
    /// Static: handlers attach to the type rather than an instance and stay until they are removed.
    /// </summary>
    public static event Action<int> GoldAwardedEvent;

    public bool Enabled { get; set; }

    public AdNetwork AdNetwork
    {
        get
        {
            return AdNetwork.Microsoft;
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
            return true;
        }
    }

    public bool HasVideoAdsCapability
    {
        get
        {
            return true;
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
    /// Constant true, not tied to any load result, so callers cannot use it to wait for a loaded
    /// ad.
    /// </summary>
    public bool IsInterstitialAvailable
    {
        get
        {
            return true;
        }
    }

    public bool IsVideoAdsAvailable
    {
        get
        {
            return true;
        }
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

    /// <summary>
    /// Empty string rather than null, which differs from AdMobService.
    /// </summary>
    public string ManagerComponentName
    {
        get
        {
            return string.Empty;
        }
    }

    private void AdErrorOccurredEvent(string adUnitId, Exception exception, string errorCode)
    {
    }

    private void AdIsEngagedChangedEvent(string adUnitId, bool isEngaged)
    {
    }

    /// <summary>
    /// Ignores adUnitId, so a load for any unit fires AdService's interstitial-finished event.
    /// </summary>
    private void AdLoadedEvent(string adUnitId)
    {
        Singleton<AdService>.Instance.FireInterstitialFinished();
    }

    private void AdRefreshedEvent(string adUnitId)
    {
    }

    public void DestroyAllBanners()
    {
    }

    public void DestroyBanner()
    {
    }

    /// <summary>
    /// Takes the unit as MicrosoftAdService.AdUnitEnum, so this class depends on that nested enum.
    /// </summary>
    public void DestroyBanner(MicrosoftAdService.AdUnitEnum adUnitId)
    {
    }

    public void Initialize()
    {
        IsInitialized = true;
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

    public void ShowVideoAd(string locationId)
    {
    }

    public void _OnApplicationPause(bool isPaused)
    {
    }

    public void _OnDestroy()
    {
    }
}
