/*
 * Ad backend for the Unity editor that claims every capability and reports every ad type as
 * available and initialized. Instead of using a network, it shows ads through in-game singletons.
 * IsSupported is true only inside the editor, so the same object reports unsupported in a player
 * build.
 */
using System.Runtime.CompilerServices;
using TrollsModel.Ads;
using UnityEngine;

public class EditorAdService : IAd
{
    public EditorAdService()
    {
    }

    public bool Enabled { get; set; }

    public AdNetwork AdNetwork
    {
        get
        {
            return AdNetwork.UnityEditor;
        }
    }

    public bool IsSupported
    {
        get
        {
            return Application.isEditor;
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
            return true;
        }
    }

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
            return true;
        }
    }

    public bool IsInitialized
    {
        get
        {
            return true;
        }
    }

    public bool HasManagerComponent
    {
        get
        {
            return false;
        }
    }

    /// <summary>
    /// Never assigned here, so it stays null; HasManagerComponent is false to match.
    /// </summary>
    public string ManagerComponentName
    {
        get;
        private set;
    }

    public void Initialize()
    {
    }

    /// <summary>
    /// Passes locationId straight to the InterstitialAd singleton, which must already exist.
    /// </summary>
    public void ShowInterstitialAd(string locationId)
    {
        Singleton<InterstitialAd>.Instance.Show(locationId);
    }

    public void RequestGoldReward()
    {
    }

    public void ShowOfferwall()
    {
        Singleton<OfferWall>.Instance.Show();
    }

    /// <summary>
    /// HasInstance guards the call, so without a VideoAd this returns without showing anything;
    /// locationId is not used.
    /// </summary>
    public void ShowVideoAd(string locationId)
    {
        if (Singleton<VideoAd>.HasInstance())
        {
            Singleton<VideoAd>.Instance.Show();
        }
    }

    public void _OnApplicationPause(bool isPaused)
    {
    }

    public void _OnDestroy()
    {
    }
}
