using Brimedor.StateMachine;

/// <summary>
/// The editor's stand-in interstitial ad, a screen in the ads FSM.
/// </summary>
public class InterstitialAd : Singleton<InterstitialAd>
{
    public void Show(string locationId)
    {
        FSMService.Go("AdsFSM", "Interstitial");
    }

    public void Close()
    {
        FSMService.Go("AdsFSM", "Off");
    }
}
