/*
 * IAd implementation for the Microsoft network with a fixed application id. It reports
 * interstitial and video capability with always-true availability, no offerwall, and IsSupported
 * false. Initialize only sets IsInitialized. The load handler turns every loaded ad into
 * AdService's interstitial-finished event. The class also defines AdUnitEnum, which MetroAdService
 * uses for banner ids.
 */
using System;
using System.Runtime.CompilerServices;
using TrollsModel.Ads;

public class MicrosoftAdService : IAd
{
    private const string appId = "test_client";

    private const string goldBoughtSound = "sfx_gui_gold_buy";

    public MicrosoftAdService()
    {
    }

    /// <summary>
    /// Static event with an int argument; handlers attach to the type and stay until they are
    /// removed.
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
    /// Always true, whatever the load state.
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

    public string ManagerComponentName
    {
        get
        {
            // Empty string rather than null.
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
    /// Ignores adUnitId, so a load for any unit reports an interstitial as finished.
    /// </summary>
    private void AdLoadedEvent(string adUnitId)
    {
        Singleton<AdService>.Instance.FireInterstitialFinished();
    }

    private void AdRefreshedEvent(string adUnitId)
    {
    }

    public void DestroyBanner()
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

    /// <summary>
    /// Four ad unit kinds, three image variants and one text ad, taken as banner ids by
    /// MetroAdService.DestroyBanner.
    /// </summary>
    public enum AdUnitEnum
    {
        Image320_50,
        Image300_50,
        TextAd,
        Image480_80
    }
}
