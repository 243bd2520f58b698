using Brimedor.StateMachine;

/// <summary>
/// The editor's stand-in video ad: a screen in the ads FSM; closing it counts as the video
/// watched to its end.
/// </summary>
public class VideoAd : Singleton<VideoAd>
{
    public void Show()
    {
        FSMService.Go("AdsFSM", "Video");
    }

    public void Close()
    {
        FSMService.Go("AdsFSM", "Off");
        Singleton<AdService>.Instance.FireVideoFinished();
    }
}
