using Brimedor.StateMachine;

public class OfferWall : Singleton<OfferWall>
{
    // PUBLIC INTERFACE

    /// <summary>
    /// Open offer wall
    /// </summary>
    public void Show()
    {
        // Moves the "AdsFSM" machine to its "Interstitial" state.
        FSMService.Go("AdsFSM","Interstitial");
    }

    /// <summary>
    /// Close offer wall
    /// </summary>
    public void Close()
    {
        // Moves "AdsFSM" to "Off".
        FSMService.Go("AdsFSM", "Off");
    }
}
