/*
 * Builds an ordered list of supported video ad networks at startup, initializes them, and sends
 * each video request to the first network that has a video ready. Starting a video stores one
 * static completion callback and adds an input blocker. The network later calls FireVideoFinished,
 * which runs the callback, resumes the music and removes the blocker. PromptToWatchVideoAd puts a
 * yes/no dialog in front of this. When ads are off, no network is ready, or the device is offline,
 * the "no" callback runs at once.
 */
using System;
using System.Collections.Generic;
using TrollsModel.Ads;
using UnityEngine;

public class AdService : ServiceSingleton<AdService>
{
    /// <summary>
    /// Completion callback for the video now playing; it is set when a video starts and cleared by
    /// FireVideoFinished once it has run.
    /// </summary>
    private static Action videoFinished;

    /// <summary>
    /// Listed in no particular order; preference comes from VideoAdPriorities.
    /// </summary>
    private readonly List<IAd> networks = new List<IAd>
    {
        new UnityAdService(),
        new ChartboostAdService()
    };

    /// <summary>
    /// Backing field, read only through IsAdsEnabled, which also requires at least one available
    /// network.
    /// </summary>
    private bool isAdsEnabled;
    /// <summary>
    /// Supported networks in priority order; AvailableVideoAdNetwork scans it front to back.
    /// </summary>
    private List<IAd> currentVideoConfig = new List<IAd>();

    /// <summary>
    /// Networks to initialize, kept free of duplicates by AddAdNetwork.
    /// </summary>
    private readonly List<IAd> availableNetworks = new List<IAd>();

    /// <summary>
    /// Enabled only while at least one network is available, whatever was assigned.
    /// </summary>
    private bool IsAdsEnabled
    {
        get { return isAdsEnabled && availableNetworks != null && availableNetworks.Count > 0; }

        set { isAdsEnabled = value && availableNetworks != null && availableNetworks.Count > 0; }
    }

    protected override void Initialize()
    {
        GetAdNetworksForPlatform();
    }

    private void GetAdNetworksForPlatform()
    {
        var defaultConfig = CreateDefaultConfiguration();

        currentVideoConfig = new List<IAd>();
        // Keeps priority order and drops networks that are unsupported or missing from the list.
        for (var i = 0; i < defaultConfig.VideoAdPriorities.Count; i++)
        {
            var videoNetwork = defaultConfig.VideoAdPriorities[i];
            // With the default priorities, Chartboost (always supported) is checked first, then
            // UnityAds only if its SDK reports support, giving [Chartboost, UnityAds] or
            // [Chartboost].
            var foundAd = networks.FindFirstOrDefault(ad => ad.IsSupported && ad.AdNetwork == videoNetwork);
            if (foundAd != null)
            {
                AddAdNetwork(foundAd);
                currentVideoConfig.Add(foundAd);
            }
        }

        // If no network matched, IsAdsEnabled is false and Initialize is never called on any
        // network.
        if (IsAdsEnabled)
        {
            InitializeAdNetworks();
        }
    }

    private static ConfigurationData CreateDefaultConfiguration()
    {
        return new ConfigurationData
        {
            VideoAdPriorities = new List<AdNetwork>
            {
                AdNetwork.Chartboost,
                AdNetwork.UnityAds
            }
        };
    }

    private void AddAdNetwork(IAd ad)
    {
        if (availableNetworks.Contains(ad))
        {
            return;
        }

        availableNetworks.Add(ad);
        IsAdsEnabled = true;
    }

    private void InitializeAdNetworks()
    {
        foreach (var ad in availableNetworks)
        {
            ad.Initialize();
        }
    }

    public void PromptToWatchVideoAd(Action yes, Action no, string source, string titleKey = "Ads.ShowAdPrompt.Title",
        string descriptionKey = "Ads.ShowAdPrompt.Description")
    {
        if (!IsAdsEnabled)
        {
            OnNoVideoAdsOk(no, source);
            return;
        }

        // Takes the first network in priority order that reports a video ready.
        var network = AvailableVideoAdNetwork;

        if (network == null)
        {
            OnNoVideoAdsOk(no, source);
            return;
        }

        // Offline, uninitialized or without a ready video, the player is never asked and the "no"
        // callback runs instead.
        if (network.IsInitialized && Application.internetReachability != NetworkReachability.NotReachable && network.IsVideoAdsAvailable)
        {
            // The network is captured here, so "Yes" shows the video on the network found when the
            // prompt opened, not on a fresh lookup.
            PopupService.Instance.ShowDialogPopup(
                titleKey,
                descriptionKey,
                "Yes",
                () => { OnWatchVideo(yes, source, network); },
                "No",
                () => { OnNotWatchVideo(no, source); }
            );
        }
        else
        {
            OnNoVideoAdsOk(no, source);
        }
    }

    private static void LogEvent(string eventName, string p0, object v0)
    {
    }

    /// <summary>
    /// Uses the same three checks as PromptToWatchVideoAd and ShowVideoAd, so callers can hide an
    /// ad button before prompting.
    /// </summary>
    public bool IsVideoAdAvailable()
    {
        var network = AvailableVideoAdNetwork;
        if (network == null)
        {
            return false;
        }
        return network.IsInitialized && Application.internetReachability != NetworkReachability.NotReachable &&
               network.IsVideoAdsAvailable;
    }

    public void ShowVideoAd(string source, Action postAction = null)
    {
        var network = AvailableVideoAdNetwork;

        // When this fails, nothing is blocked and postAction never runs.
        if (network != null && network.IsInitialized &&
            Application.internetReachability != NetworkReachability.NotReachable && network.IsVideoAdsAvailable)
        {
            LogEvent("ViewVideoAd", "Source", source);

            // Only one callback is held at a time; a second show before the first finishes
            // replaces it.
            videoFinished = postAction;
            // Input stays blocked until FireVideoFinished removes the blocker; every network must
            // call it exactly once.
            InputBlocker.Instance.AddBlocker();
            network.ShowVideoAd(source);
        }
        else
        {
            LogEvent("AdVideoNotPrompted", "Source", source);
        }
    }

    private void OnWatchVideo(Action onDone, string source, IAd network)
    {
        if (source != null)
        {
            LogEvent("ViewVideoAd", "Source", source);
            LogEvent("AdVideoPrompted", "Accepted", true);
        }

        PopupService.Instance.CloseDialogPopup();
        videoFinished = onDone;
        InputBlocker.Instance.AddBlocker();
        network.ShowVideoAd(source);
    }

    /// <summary>
    /// Also called from prompt paths before any dialog has opened, and it still calls
    /// CloseDialogPopup there.
    /// </summary>
    private void OnNoVideoAdsOk(Action onDone, string source)
    {
        if (source != null)
        {
            LogEvent("AdVideoNotPrompted", "Source", source);
        }

        PopupService.Instance.CloseDialogPopup();
        if (onDone != null)
        {
            onDone();
        }
    }

    private void OnNotWatchVideo(Action onDone, string source)
    {
        if (source != null)
        {
            LogEvent("AdVideoPrompted", "Accepted", false);
        }

        PopupService.Instance.CloseDialogPopup();
        if (onDone != null)
        {
            onDone();
        }
    }

    /// <summary>
    /// Checks only readiness, not initialization or connectivity; callers test those themselves.
    /// </summary>
    private IAd AvailableVideoAdNetwork
    {
        get
        {
            for (var i = 0; i < currentVideoConfig.Count; i++)
            {
                var network = currentVideoConfig[i];
                if (network.IsVideoAdsAvailable == false)
                {
                    continue;
                }

                return network;
            }

            return null;
        }
    }

    public List<IAd> CurrentVideoConfig => currentVideoConfig;

    protected override void Shutdown()
    {
    }

    public void ToggleMusic(bool isPausing)
    {
        // With no music instance, pausing and resuming are skipped without error.
        if (!Singleton<Music>.HasInstance())
        {
            return;
        }
        if (isPausing)
        {
            Singleton<Music>.Instance.PauseMusic();
        }
        else
        {
            Singleton<Music>.Instance.ResumeMusic();
        }
    }

    /// <summary>
    /// An interstitial holds no reward: only the music comes back.
    /// </summary>
    public void FireInterstitialFinished()
    {
        ToggleMusic(false);
    }

    /// <summary>
    /// Runs the stored callback, resumes music, unblocks input, then clears the callback so it
    /// fires once.
    /// </summary>
    public void FireVideoFinished()
    {
        if (videoFinished != null)
        {
            videoFinished();
        }
        ToggleMusic(false);
        InputBlocker.Instance.RemoveBlocker();
        // Clearing comes after the call, so a callback that starts another video has its new
        // callback wiped here.
        videoFinished = null;
    }
}
