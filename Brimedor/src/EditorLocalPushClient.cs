/*
 * Editor version of the local push interface: Initialize reports the debug settings' start push
 * data as an app open, and scheduling and cancelling do nothing.
 */
using System;
using TrollsModel.Push;

public class EditorLocalPushClient : ILocalPushClient
{
	public void Initialize()
	{
		PushData pushData = Singleton<DebugSettings>.Instance.StartPushData;
		LocalPushService.OpenedAppFromPush(pushData);
	}

	public void CancelAllNotifications()
	{
	}

	public void ScheduleNotification(PushMessageRule pushMessageRule, DateTime fireDate, string title, string text, string action, PushData pushData)
	{
	}
}
