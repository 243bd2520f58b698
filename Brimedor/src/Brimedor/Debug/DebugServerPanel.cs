/*
 * Handlers for server debug settings and social logins. The server address and instability are
 * written straight into the DebugSettings singleton. Facebook login runs as a callback chain: the
 * login result triggers a Graph request for id, first_name, age_range and gender. That response
 * links the account on the login server and feeds age and gender to analytics. Each Facebook step
 * catches and logs its own exceptions, so a failure ends the chain without propagating. Logging
 * out of Facebook or Play Games also unlinks that network on the login server.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;

namespace Brimedor.Debug
{
	public class DebugServerPanel : AbstractDebugComponentPanel< DebugServerPanel >
	{
		protected override void CreateComponents()
		{
			if ( LoginServer.Instance.Account == null )
				return;
		}

		private static void OnServerInstabilityChanged( string instabilityStr )
		{
			float instability;
			// The TryParse result is ignored, so text that cannot be parsed leaves instability at
			// 0 and sets the setting to 0.
			float.TryParse( instabilityStr, out instability );
			Singleton< DebugSettings >.Instance.ServerInstability = instability;
		}

		private void OnCollectDailyGames()
		{
			DailyGems.Collect();
		}

		private void OnClearAccountId()
		{
		}

		private void OnLoginToFacebook()
		{
			try
			{
				FB.LogInWithReadPermissions( null, OnFacebookLogin );
			}
			catch ( Exception e )
			{
				Log.Error( "Debug", "Exception when authenticating local player with Facebook: " + e, this );
			}
		}

		private void OnFacebookLogin( ILoginResult loginResult )
		{
			try
			{
				FB.API( "/me?fields=id,first_name,age_range,gender", HttpMethod.GET, OnFacebookMe );
			}
			catch ( Exception e )
			{
				Log.Error( "Debug", "Exception when getting me from Facebook: " + e, this );
			}
		}

		private void OnFacebookMe( IGraphResult graphResult )
		{
			try
			{
				IDictionary< string, object > json = graphResult.ResultDictionary;
				// Missing keys give null, so the id or user name is passed on as null.
				object idObj = json.TryGetValue( "id" );
				string id = idObj != null ? idObj.ToString() : null;
				object userNameObj = json.TryGetValue( "first_name" );
				string userName = userNameObj != null ? userNameObj.ToString() : null;
				LoginServer.Instance.LinkSocialNetwork( "Facebook", id, userName );

				Dictionary< string, object > ageRange;
				int age;
				// Age is set only when age_range is a dictionary whose "min" parses as an integer;
				// for example {"min": 18} gives SetAge(18). An absent "min" converts to an empty
				// string and fails the parse.
				if ( ( ageRange = json.TryGetValue( "age_range" ) as Dictionary< string, object > ) != null && int.TryParse( Convert.ToString( ageRange.TryGetValue( "min" ) ), out age ) )
					AnalyticsService.SetAge( age );

				object genderObj = json.TryGetValue( "gender" );
				string gender = genderObj != null ? genderObj.ToString() : null;
				// Gender is forwarded even when absent, as null.
				AnalyticsService.SetGender( gender );
			}
			catch ( Exception e )
			{
				Log.Error( "Debug", "Exception when getting me from Facebook: " + e, this );
			}
		}

		private void OnLogoutFromFacebook()
		{
			// The user id is read from the current access token before FB.LogOut is called.
			LoginServer.Instance.UnlinkSocialNetwork( SocialNetwork.Facebook, AccessToken.CurrentAccessToken.UserId );
			FB.LogOut();
		}

		private void OnLogoutFromPlayGames()
		{
			PlayGamesService.Instance.Logout();
			// Play Games is logged out first, then unlinked using SocialUtil.PlayGamesId.
			LoginServer.Instance.UnlinkSocialNetwork( SocialNetwork.PlayGames, SocialUtil.PlayGamesId );
		}

		private void OnAlwaysReturnMultipleAccountsToggled( bool b )
		{
		}

		private void OnServerToggled( bool b )
		{
		}

		private void OnGameCenterDisabledToggled( bool b )
		{
		}

		private void OnPlayGamesDisabledToggled( bool b )
		{
		}

		private void OnBadRequestToggled( bool b )
		{
		}

		private void OnServerChanged( string s )
		{
			Singleton< DebugSettings >.Instance.ServerAddress = s;
		}
	}
}
