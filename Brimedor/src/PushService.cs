/*
 * Turns platform notification payloads into PushNotification objects and forwards them to whoever
 * subscribed to NotificationReceivedEvent. The four iOS callbacks differ only in the launch and
 * local flags they pass to ToNotification, which reads the Type, ChallengeId, GameId, ShopItemName
 * and aps keys from the payload. StartReceivingPushMessages only sets a flag once, and
 * InitializeService hooks the Android notification event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Brimedor;
using Prime31;
using TrollsModel;

// Encapsulates the platform specific code (external scripting interface and apple specific stuff)
public class PushService : ServiceSingleton<PushService>
{
	public enum NotificationType
	{
		Unknown,
		ChallengeReceived,
		GameCreated,
		GameUpdated,
		ShopLink
	};

	public class PushNotification
	{
		public NotificationType Type;
		public String ChallengeId;
		public String GameId;
		public String ShopItemName;
		public Dictionary<string, object> Aps;

		public bool ReceivedAtLaunch; // true if the player got the message just from clicking the icon
		public bool IsLocal; // true if the message is generated locally, not from PNS

		/// <summary>
		/// Builds a compact debug string listing only the flags that are set and the ids that are
		/// non-empty, for example {Type=GameCreated ReceivedAtLaunch GameId=42 }.
		/// </summary>
		public override string ToString()
		{
			var sb = new StringBuilder();
			sb.Append("{Type=").Append(Type);
			if (ReceivedAtLaunch) {
				sb.Append(" ReceivedAtLaunch");
			}
			if (IsLocal) {
				sb.Append(" IsLocal");
			}
			if (!String.IsNullOrEmpty(ChallengeId)) {
				sb.Append(" ChallengeId=").Append(ChallengeId).Append(" ");
			}
			if(!String.IsNullOrEmpty(GameId)) {
				sb.Append(" GameId=").Append(GameId).Append(" ");
			}
			if (!String.IsNullOrEmpty(ShopItemName)) {
				sb.Append(" ShopItemName=").Append(ShopItemName).Append(" ");
			}
			sb.Append("}");
			return sb.ToString();
		}
	}

	/// <summary>
	/// Invoked with each converted notification, including null when the payload was not a
	/// string-keyed dictionary.
	/// </summary>
	public Action<PushNotification> NotificationReceivedEvent;

	private bool started = false;

	protected override void InitializeService ()
	{
		Prime31.EtceteraAndroidManager.notificationReceivedEvent += OnAndroidNotificationReceivedEvent;
	}

	private void OnAndroidNotificationReceivedEvent(string extraData) {
	}


	public void StartReceivingPushMessages()
	{
		// Repeated calls after the first return immediately.
		if (started) {
			return;
		}
		started = true;
	}

	private PushNotification ToNotification(IDictionary iDict, bool launch, bool local)
	{
		// Payloads of any other dictionary type are rejected with null rather than converted.
		var dict = iDict as Dictionary<string, object>;
		if (dict == null) {
			return null;
		}
		string typeString = HashtableUtil.GetString(dict, "Type");
		NotificationType type = NotificationType.Unknown;
		// A missing or empty Type leaves Unknown, and an unrecognized name is logged and also
		// yields Unknown, so a parse failure does not escape this method.
		if (!string.IsNullOrEmpty(typeString)) {
			try {
				type = (NotificationType)Enum.Parse(typeof(NotificationType), typeString);
			} catch (Exception) {
				Log.Error("Push", "Invalid notification type received: " + typeString, this);
			}
		}
		else {
			// This is a local notification
		}

		return new PushNotification {
			Type = type,
			ChallengeId = HashtableUtil.GetString(dict, "ChallengeId"),
			GameId = HashtableUtil.GetString(dict, "GameId"),
			ShopItemName = HashtableUtil.GetString(dict, "ShopItemName"),
			Aps = HashtableUtil.GetDict(dict, "aps"),
			ReceivedAtLaunch = launch,
			IsLocal = local
		};
	}

	public void UpdateBadgeCount() {
	}

	#region iOS callback handling

	// ios only.
	void OnRemoteRegistrationFailedEvent(string error) {
	}

	void OnRemoteRegistrationSucceededEvent(string deviceToken) {
	}

	void OnPushIORegistrationCompletedEvent(string error) {
		if(string.IsNullOrEmpty(error)) {
		}
	}

	void OnRemoteNotificationReceived(IDictionary iDict) {
		ProcessNotification(ToNotification(iDict, false, false));
	}

	void OnRemoteNotificationReceivedAtLaunch(IDictionary iDict) {
		ProcessNotification(ToNotification(iDict, true, false));
	}

	private void OnLocalNotificationWasReceived(IDictionary iDict) {
		ProcessNotification(ToNotification(iDict, false, true));
	}

	private void OnLocalNotificationWasReceivedAtLaunch(IDictionary iDict) {
		ProcessNotification(ToNotification(iDict, true, true));
	}

	private void ProcessNotification(PushNotification pushNotification)
	{
		// Skipped when nobody has subscribed, so notifications that arrive before a subscriber
		// exists are dropped.
		if (NotificationReceivedEvent != null) {
			NotificationReceivedEvent(pushNotification);
		}
	}
	#endregion
}
