/*
 * Sets up the Play Games platform with saved games enabled, activates it and signs the player in,
 * unless a debug setting turns it off. Each sign-in result is recorded in a static flag and, on
 * success, links the Play Games account to the login server and logs an analytics event; an
 * optional callback runs after every result. Logout signs out of the platform and unlinks the
 * account, with every platform call wrapped so that exceptions are logged instead of thrown.
 */
using System;
using UnityEngine;

public class PlayGamesService : Singleton<PlayGamesService>
{
    /// <summary>
    /// Set true by the first sign-in result, whether it succeeded or failed; nothing here resets
    /// it.
    /// </summary>
    public static bool AuthenticationResponseReceived { get; private set; }

    public void Init()
    {
        if (Singleton<DebugSettings>.Instance.PlayGamesDisabled)
            return;

        try
        {
            GooglePlayGames.BasicApi.PlayGamesClientConfiguration config = new GooglePlayGames.BasicApi.PlayGamesClientConfiguration
                .Builder()
                .EnableSavedGames()
                .Build();

            // The platform instance is set up with the config before Activate, and Login runs only
            // after both have succeeded.
            GooglePlayGames.PlayGamesPlatform.InitializeInstance(config);

            GooglePlayGames.PlayGamesPlatform.Activate();

            Login();
        }
        catch (Exception e)
        {
            Log.Error("PlayGames", "Exception during activation: " + e, this);
        }
    }

   

    /// <summary>
    /// The callback is passed through to OnAuthenticate, so it isn't called if Authenticate itself
    /// throws.
    /// </summary>
    public void Login(Action callback = null)
    {
        try
        {
            Social.localUser.Authenticate(
                (bool success, string error) => OnAuthenticate(success, error, callback)
            );
        }
        catch (Exception e)
        {
            Log.Error("PlayGames", "Exception during authentication: " + e, this);
        }
    }

    public void Logout()
    {
        try
        {
            // The inner try lets the server unlink and the analytics event still happen when the
            // platform sign-out throws.
            try
            {
                GooglePlayGames.PlayGamesPlatform.Instance.SignOut();
            }
            catch (Exception e)
            {
                Log.Error("PlayGames", "Exception during signout: " + e, this);
            }

            Singleton<LoginServer>.Instance.UnlinkSocialNetwork(SocialNetwork.PlayGames, SocialUtil.PlayGamesId);

            AnalyticsService.LogEvent("Social", "AnalyticsId", 2); 
        }
        catch(Exception e)
        {
            Log.Error("PlayGames", "Exception during PlayGames signOut: " + e, this);
        }
    }

    private static void OnAuthenticate(bool success, string error, Action callback)
    {
        AuthenticationResponseReceived = true;

        // On failure nothing is linked, but the callback below still runs.
        if (!success)
        {
            Log.Error("PlayGames", "OnAuthenticate() failed. Error: " + error, null);
        }
        else
        {
            Singleton<LoginServer>.Instance.LinkSocialNetwork("PlayGames", SocialUtil.PlayGamesId, SocialUtil.PlayGamesName);

            AnalyticsService.LogEvent("Social", "AnalyticsId", 2); 
        }

        if (callback != null)
            callback();
    }
}
