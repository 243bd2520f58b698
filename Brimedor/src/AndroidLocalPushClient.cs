/*
 * Connects the game's local push interface to the Android notification plugin. Initialize
 * subscribes to the plugin's received-notification event and then asks it to check for
 * notifications, so a notification that opened the app reaches LocalPushService as PushData. Each
 * scheduled notification's request code is remembered so CancelAllNotifications can cancel it
 * later. Every plugin call in scheduling and cancelling is wrapped, so failures are logged instead
 * of thrown.
 */
using System;
using System.Collections.Generic;
using Prime31;
using TrollsModel;
using TrollsModel.Push;

public class AndroidLocalPushClient : ILocalPushClient
{
	/// <summary>
	/// Request codes of notifications scheduled through this instance; kept only in memory and
	/// emptied on cancel.
	/// </summary>
	readonly List<int> requestCodes = new List<int>();

	public void Initialize()
	{
		// The handler is attached before the check so that any notification the check reports
		// reaches it.
		EtceteraAndroidManager.notificationReceivedEvent += OnNotificationReceivedEvent;

		EtceteraAndroid.checkForNotifications();
	}

	void OnNotificationReceivedEvent(string data)
	{
		// Expects JSON of a PushData, as attached as extra data in ScheduleNotification.
		var pushDataObject = RestTools.JsonToObject<PushData>(data);
		LocalPushService.OpenedAppFromPush(pushDataObject);
	}

	public void CancelAllNotifications()
	{
		foreach (int requestCode in requestCodes)
		{
			// Each code is cancelled in its own try so one failure does not stop the rest.
			try
			{
				EtceteraAndroid.cancelNotification(requestCode);
			}
			#pragma warning disable 0168
			catch (Exception ex)
			{
				Log.Error("Push", "Failed to cancel notification '" + requestCode + "': " + ex, null);
			}
			#pragma warning restore 0168
		}

		// Cleared even when some cancels failed.
		requestCodes.Clear();

		// Cancel all, just in case.
		try
		{
			EtceteraAndroid.cancelAllNotifications();
		}
		#pragma warning disable 0168
		catch (Exception ex)
		{
			Log.Error("Push", "Failed to cancel all notifications: " + ex, null);
		}
		#pragma warning restore 0168
	}

	public void ScheduleNotification(PushMessageRule pushMessageRule, DateTime time, string titleLoc, string descriptionLoc, string actionLoc, PushData action)
	{
		try
		{
			// Delay relative to Clock.UtcNow, rounded to the nearest second; a time 89.6 s ahead
			// gives 90, a past time gives a negative value.
			long secondsFromNow = Convert.ToInt64((time - Clock.UtcNow).TotalSeconds);
			var configuration = new AndroidNotificationConfiguration(secondsFromNow, titleLoc, descriptionLoc, titleLoc);
			configuration.extraData = RestTools.ToJson(action);

			int requestCode = EtceteraAndroid.scheduleNotification(configuration);
			// Only reached when scheduling did not throw.
			requestCodes.Add(requestCode);
		}
	#pragma warning disable 0168
		catch (Exception ex)
		{
			Log.Error("Push", pushMessageRule.Name + ": Failed to schedule notification: " + ex, null);
		}
	#pragma warning restore 0168
	}
}
