/// <summary>
/// Vibrates the device when the player allows it in the settings. There is no vibrator here, so
/// vibrating is never possible and Vibrate does nothing.
/// </summary>
public class VibrationService : Singleton<VibrationService>
{
    public bool IsVibratePossible
    {
        get { return false; }
    }

    public bool IsVibrateEnabled
    {
        get { return LocalSettings.Instance.Vibration; }
        set { LocalSettings.Instance.Vibration = value; }
    }

    public void Vibrate()
    {
    }
}
