/*
 * Game-wide UTC clock that can be aligned to a server. Setting UtcNow stores the offset from the
 * device clock, and reading it applies that offset.
 */
using UnityEngine;

public class Clock : Singleton<Clock>
{
    public static System.DateTime UtcStart { get; private set; }


    /// <summary>
    /// Called on both pause and resume, so UtcStart always holds the corrected time of the latest
    /// change.
    /// </summary>
    void OnApplicationPause(bool paused)
    {
        UtcStart = UtcNow;
    }

    private static double serverSkew;

    public static System.DateTime UtcNow
    {
        get
        {
            return System.DateTime.UtcNow.AddSeconds(serverSkew);
        }
        set
        {

            System.DateTime dt = value.ToUniversalTime();
            // A server time 30 seconds ahead of the device stores +30.
            serverSkew = (dt - System.DateTime.UtcNow).TotalSeconds;
        }
    }
    public static void DebugAddSeconds(int seconds)
    {
    }
}
