using Polyglot;
using UnityEngine;

/// <summary>
/// Opens the device's SMS composer with a localized text.
/// </summary>
public class SmsService : Singleton<SmsService>
{
    public const string DefaultSmsBodyLoc = "SMS_DEFAULT_BODY";

    public void ShowComposer(string bodyLoc)
    {
        Application.OpenURL("sms:?body=" + System.Uri.EscapeDataString(Localization.Get(bodyLoc)));
    }
}
