using UnityEngine;

/// <summary>
/// Vibrates the device when it can and the player allows it in the settings.
/// </summary>
public class VibrationService : Singleton<VibrationService>
{
    public bool IsVibratePossible
    {
        get { return SystemInfo.supportsVibration; }
    }

    public bool IsVibrateEnabled
    {
        get { return LocalSettings.Instance.Vibration; }
        set { LocalSettings.Instance.Vibration = value; }
    }

    public void Vibrate()
    {
        if (IsVibratePossible && IsVibrateEnabled)
        {
            Handheld.Vibrate();
        }
    }
}
