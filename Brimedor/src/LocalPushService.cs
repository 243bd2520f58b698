/*
 * Schedules local notifications from push message rules and remembers the push data the app was
 * opened from. Service start creates the Android client, cancels everything and queues only rules
 * marked ScheduleOnStart; pausing the app reschedules every eligible rule, and resuming cancels
 * them all. A rule is eligible when its category is not yet taken in the static Categories list
 * and all its progress conditions pass. Each rule's action picks a fire time: a fixed offset, the
 * next mine to fill, a server timer or the league end. Schedule then drops types the user has
 * disabled and past times before handing off to the client.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Brimedor;
using Polyglot;
using TrollsModel.Push;
using TrollsModel.Rules;
using UnityEngine;

public class LocalPushService : ServiceSingleton<LocalPushService>
{
	static ILocalPushClient current;

	/// <summary>
	/// Categories claimed so far; CancelAll clears it only once rules and progress are ready, so
	/// the first eligible rule per category wins until then.
	/// </summary>
	static List<string> Categories = new List<string>();

	public static PushData LocalPushData = null;

	/// <summary>
	/// These accessors report nothing unless the singleton exists, even when LocalPushData is set.
	/// </summary>
	public static bool HasLocalPushData  {get { return HasInstance() && LocalPushData != null; } }
	public static string LocalPushDataUpgradeName { get { return HasInstance() && LocalPushData != null ? LocalPushData.UpgradeName : null; } }
	public static bool HasLocalPushDataUpgrade { get { return !string.IsNullOrEmpty(LocalPushDataUpgradeName); } }
	public static PushType LocalPushDataType { get { return HasInstance() && LocalPushData != null ? LocalPushData.Type : PushType.None; } }

	public static Upgrade LocalPushDataUpgrade
	{
		get
		{
			if (!HasInstance() || LocalPushData == null)
				return null;

			return Upgrades.Instance.Upgrade(LocalPushDataUpgradeName);
		}
	}

	protected override void InitializeService()
	{
		current = new AndroidLocalPushClient();

		if (current != null)
			current.Initialize();

		// Runs right after client setup so start-time reminders are queued on launch.
		PushEnabled();
	}

	public static void OpenedAppFromPush(PushData data)
	{
		if (data == null)
			return;
		
		LocalPushData = data;
	}

	public void PushEnabled()
	{
		// Cancel everything to avoid duplicates.
		CancelAll();

		List<PushMessageRule> pushMessages = FindPushMessagesToSchedule(true);
		DoAction(pushMessages);
	}

	List<PushMessageRule> FindPushMessagesToSchedule(bool onStart)
	{
		var pushMessages = new List<PushMessageRule>();

		foreach (var pair in Rules.PushMessages)
		{
			PushMessageRule pushMessageRule = pair.Value;

			// With onStart true only ScheduleOnStart rules pass; reschedules on pause pass false
			// and consider every rule.
			if (onStart && !pushMessageRule.ScheduleOnStart)
				continue;

			bool canUsePush = CanUsePush(pushMessageRule);
			if (canUsePush)
			{
				// Claiming the category here makes CanUsePush reject any later rule with the same
				// category, e.g. a second "Mines" rule.
				Categories.Add(pushMessageRule.Category);
				pushMessages.Add(pushMessageRule);
			}
		}

		return pushMessages;
	}

	static bool CanUsePush(PushMessageRule pushMessageRule)
	{
		if (Categories.Contains(pushMessageRule.Category))
			return false;

		List<GameProgressConditionRule> pConditions = pushMessageRule.Conditions;
		// Null conditions mean no requirement, and an empty list also passes because All is true
		// on an empty sequence.
		if (pConditions == null)
			return true;

		return pConditions.All(conditionRule =>
							{
								bool result = GameProgressConditions.Check(conditionRule);
								return result;
							});
	}

	void CancelAll()
	{
		// Before readiness nothing is cancelled and Categories keeps its entries.
		if (!WaitForRulesAndProgress.Ready)
			return;

		if (current == null)
			return;

		Categories.Clear();

		current.CancelAllNotifications();
	}

	public void DebugNotifyNow()
	{
		RescheduleAll(true);
	}

	[UsedImplicitly]
	void OnApplicationPause(bool pause)
	{
		// Pausing schedules reminders for the time away; resuming cancels them so none fire during
		// play.
		if (pause)
		{
			RescheduleAll();
		}
		else
		{
			CancelAll();
		}
	}

	void RescheduleAll(bool debugImmediate = false)
	{
		// Cancelling first clears Categories and the client's queue so rescheduling adds no
		// duplicates.
		CancelAll();

		// Defer until completely ready.
		if (!WaitForRulesAndProgress.Ready)
		{
			return;
		}

		List<PushMessageRule> pushMessages = FindPushMessagesToSchedule(false);
		DoAction(pushMessages, debugImmediate);
	}

	void DoAction(IList<PushMessageRule> pushMessages, bool debugImmediate = false)
	{
		for (int i = 0; i < pushMessages.Count; i++)
		{
			PushMessageRule rule = pushMessages[i];

			// A rule without an action is skipped here, yet its category was already claimed.
			if (rule.Action == null)
				continue;

			DoAction(rule, rule.Action, debugImmediate);
		}
	}

	void DoAction(PushMessageRule rule, PushActionRule action, bool debugImmediate = false)
	{
		switch (action.Id)
		{
			case ActionId.ScheduleOnTime:
				{
					var pushData = new PushData
					{
						Source = PushSource.Local,
						Type = PushType.TimedReminder,
					};

					// A missing or all-zero duration is logged and nothing is scheduled for this
					// rule.
					if (rule.Time == null || (rule.Time.Days == 0 && rule.Time.Hours == 0 && rule.Time.Minutes == 0 && rule.Time.Seconds == 0))
					{
						Log.ErrorNullRef("Push", "Time for " + rule.Name, this);
						break;
					}

					// The fire time is the rule's duration added to the current clock time.
					Schedule(rule.Time.Time(Clock.UtcNow), rule, pushData, debugImmediate);
				}
				break;
			case ActionId.ScheduleFullMines:
				{
					ScheduleFullMines(rule, action.Currency, debugImmediate);
					break;
				}
			case ActionId.ScheduleServerTimer:
				{
					ScheduleServerTimer(rule, debugImmediate);
					break;
				}
			case ActionId.ScheduleLeagueFinished:
				{
					ScheduleLeagueFinished(rule, debugImmediate);
				}
				break;
		}
	}

	void ScheduleFullMines(PushMessageRule rule, Currency currency, bool debugImmediate = false)
	{
		var pushData = new PushData
			{
				Source = PushSource.Local
			};

		switch (currency)
		{
			// None and Gold leave Type at its default; Schedule still checks the user setting for
			// that value.
			case Currency.None:
			case Currency.Gold:
				{
					break;
				}
			case Currency.BronzeGem:
				pushData.Type = PushType.FullBronzeMine;
				break;
			case Currency.SilverGem:
				pushData.Type = PushType.FullSilverMine;
				break;
			case Currency.GoldGem:
				pushData.Type = PushType.FullGoldMine;
				break;
		}
		
		Upgrade upgrade;
		DateTime time;

		// When no building is found to fill, nothing is scheduled.
		if (!BuildingService.FindNextBuildingToFill(currency, out upgrade, out time))
			return;

		pushData.UpgradeName = upgrade.UpgradeName;
		Schedule(time, rule, pushData, debugImmediate);
	}

	void ScheduleLeagueFinished(PushMessageRule rule, bool debugImmediate = false)
	{
		DateTime time = League.FinishAt;
		// A league end that is now or in the past is skipped.
		if (time <= DateTime.UtcNow)
			return;
		
		var pushData = new PushData
		{
			Source = PushSource.Local,
			Type = PushType.CollectLeague,
		};

		Schedule(time, rule, pushData, debugImmediate);
	}

	void ScheduleServerTimer(PushMessageRule pushMessageRule, bool debugImmediate = false)
	{
		string timerName = pushMessageRule.Action.ServerTimer;
		if (string.IsNullOrEmpty(timerName))
		{
			Log.Error("Push", pushMessageRule.Name + ": Missing ServerTimer field.", this);
			return;
		}
		
		ServerTimer timer = ServerTimers.Get(timerName);
		if (timer == null)
		{
			Log.Error("Push", pushMessageRule.Name + ": Server timer '" + timerName + "' not found.", this);
			return;
		}
		
		DateTime time = timer.UpdateAt;
		// A timer already due needs no reminder.
		if (time <= DateTime.UtcNow)
			return;
		
		var pushData = new PushData
		{
			Source = PushSource.Local,
			Type = PushType.ServerTimer,
		};

		Schedule(time, pushMessageRule, pushData, debugImmediate);
	}

	void Schedule(DateTime time, PushMessageRule pushMessageRule, PushData pushData, bool debugImmediate = false)
	{
		if (pushData == null)
		{
			Log.ErrorNullRef("Push", "pushData", this);
			return;
		}

		// WARNING: Users *are* allowed to disable this message type.
		if (!Singleton<LocalSettings>.Instance.IsPushEnabled(pushData.Type))
			return;

		// Texts are resolved from the rule's localization keys at scheduling time.
		string title  = Localization.Get(pushMessageRule.NameLocalizationKey);
		string text   = Localization.Get(pushMessageRule.DescLocalizationKey);
		string action = Localization.Get(pushMessageRule.ActionLocalizationKey);

		// Checked against Clock.UtcNow, while the league and server timer checks use
		// DateTime.UtcNow.
		if (time < Clock.UtcNow)
			return;

		if (current == null)
		{
			Log.ErrorNullRef("Push", "current", this);
			return;
		}

		current.ScheduleNotification(pushMessageRule, time, title, text, action, pushData);
	}
}
