// Stands in for the Google Play Games plugin (GooglePlayGames, GooglePlayGames.BasicApi). Nobody
// signs in: its local user is Social.localUser, which is not signed in (unless a test signs a
// player in) and answers an authentication with false; signing out signs that player out.
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        PlayGamesClientConfiguration()
        {
        }

        public class Builder
        {
            public Builder EnableSavedGames()
            {
                return this;
            }

            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration();
            }
        }
    }
}

namespace GooglePlayGames
{
    using GooglePlayGames.BasicApi;

    public class PlayGamesPlatform
    {
        static readonly PlayGamesPlatform instance = new PlayGamesPlatform();

        public static PlayGamesPlatform Instance
        {
            get { return instance; }
        }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
        }

        public static PlayGamesPlatform Activate()
        {
            return instance;
        }

        public ILocalUser localUser
        {
            get { return Social.localUser; }
        }

        public void SignOut()
        {
            Social.SignIn(null, null);
        }
    }
}
