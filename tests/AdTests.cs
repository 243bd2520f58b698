using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>
/// A video ad's reward, through AdService and its Unity Ads network.
/// </summary>
[Collection("Engine")]
public class AdTests : EngineSession
{
    public override void Dispose()
    {
        Advertisement.Ready = false;
        base.Dispose();
    }

    [Fact]
    public void RewardRunsOnlyOnceTheNetworkReportsTheVideoFinished()
    {
        var rewards = 0;
        var ads = AdService.Instance;

        // No ad is ready: nothing is shown and nothing rewarded.
        Assert.False(ads.IsVideoAdAvailable());
        ads.ShowVideoAd("Test", () => rewards++);
        Assert.Equal(0, rewards);

        // Once an ad is ready the network shows it and reports it finished.
        Advertisement.Ready = true;
        Assert.True(ads.IsVideoAdAvailable());
        ads.ShowVideoAd("Test", () => rewards++);
        Assert.Equal(1, rewards);
        Assert.False(InputBlocker.Instance.IsOn);
    }
}
