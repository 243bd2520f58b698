/*
 * Static accessors for the player's social platform ids and names, falling back to an empty string
 * when a platform has nothing to give.
 */
using UnityEngine.SocialPlatforms;

using Facebook.Unity;

using GooglePlayGames;

public static class SocialUtil
{
    public static string FacebookId
    {
        get
        {
            // Empty when the SDK is not initialised or not logged in, when there is no access
            // token, or when its user id is null or empty, so this property never returns null.
            if (!FB.IsInitialized || !FB.IsLoggedIn) return string.Empty;
            
            AccessToken currentAccessToken = AccessToken.CurrentAccessToken;
            if (currentAccessToken == null) return string.Empty;

            string userId = currentAccessToken.UserId;
            
            return string.IsNullOrEmpty(userId) ? string.Empty : userId;
        }
    }

    public static string AppStoreId
    {
        get { return string.Empty; }
    }

    public static string GameCenterId
    {
        get { return string.Empty; }
    }

    public static string GameCenterName
    {
        get { return string.Empty; }
    }

    public static string PlayGamesId
    {
        get
        {
            // Any exception is logged and turns into an empty string; a null id from localUser is
            // returned unchanged.
            try {
                return PlayGamesPlatform.Instance.localUser.id;
            }
            catch(System.Exception e) {
                Log.Error("PlayGames", "Exception when getting PlayGames local player Id: " + e, null);
            }

            return string.Empty;
        }
    }

    public static string PlayGamesName
    {
        get
        {
            try {
                return PlayGamesPlatform.Instance.localUser.userName;
            }
            catch (System.Exception e) {
                Log.Error("PlayGames", "Exception when getting PlayGames local player name: " + e, null);
            }

            return string.Empty;
        }
    }
}
