using System;

/// <summary>
/// Settings kept in the player's cloud storage. No cloud account is signed in on this platform,
/// so every read answers that the cloud holds nothing and the local copy is used.
/// </summary>
public class CloudService : Singleton<CloudService>
{
    public static event Action DataChanged;

    public void GetString(string key, Action<string> onLoaded)
    {
        if (onLoaded != null)
        {
            onLoaded(null);
        }
    }
}
