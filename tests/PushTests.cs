/*
 * Both tests load an empty save game, wait until LocalSettings and LocalPushService are ready,
 * then switch push types on or off and check the calls EtceteraAndroid records. The constructor
 * adds a ComeBack reminder rule to the shared rules, and Dispose removes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimedor.Db;
using Prime31;
using TrollsModel;
using TrollsModel.Push;
using UnityEngine;
using Xunit;

/// <summary>
/// Local push notifications scheduled from the push rules, and cancelled once the player has
/// switched their type off.
/// </summary>
[Collection("Engine")]
public class PushTests : EngineSession
{
    public PushTests()
    {
        Rules.LoadAllRules();
        // A rule that is scheduled on start for one day from now. The notification it produces is
        // what the first test counts.
        Rules.PushMessages["ComeBack"] = new PushMessageRule
        {
            Name = "ComeBack",
            Category = "Reminder",
            ScheduleOnStart = true,
            Time = new PushTime { Days = 1, FromNow = true },
            Action = new PushActionRule { Id = ActionId.ScheduleOnTime }
        };
    }

    public override void Dispose()
    {
        Rules.PushMessages.Remove("ComeBack");
        base.Dispose();
    }

    [Fact]
    public void ScheduledFromTheRulesAndCancelledWhenSwitchedOff()
    {
        // An empty save game, encoded as Load expects, lets services that wait on GameProgress
        // initialise.
        GameProgress.Instance.Load(Protobufs.ToBase64String(new GameProgressData()));
        var settings = LocalSettings.Instance;
        var push = LocalPushService.Instance;
        Assert.True(EngineLoop.RunUntil(() => settings.Loaded && push.Initialized, 100));
        // Only calls made by the switches below should count.
        EtceteraAndroid.Recorded.Clear();

        settings.SetPushEnabled(PushType.TimedReminder, true);
        // Single means exactly one schedule call.
        Assert.Single(EtceteraAndroid.Recorded, call => call.StartsWith("scheduleNotification"));

        settings.SetPushEnabled(PushType.TimedReminder, false);
        // Cleared after switching off, so the checks below see only what the pause does.
        EtceteraAndroid.Recorded.Clear();
        // Going to the background reschedules every notification.
        push.gameObject.SendMessage("OnApplicationPause", true);
        Assert.Contains(EtceteraAndroid.Recorded, call => call.StartsWith("cancelNotification"));
        Assert.DoesNotContain(EtceteraAndroid.Recorded, call => call.StartsWith("scheduleNotification"));
    }

    [Fact]
    public void ServerTimerPushFollowsTheEventsSwitchNotTheLeagueOne()
    {
        GameProgress.Instance.Load(Protobufs.ToBase64String(new GameProgressData()));
        var settings = LocalSettings.Instance;
        Assert.True(EngineLoop.RunUntil(() => settings.Loaded && LocalPushService.Instance.Initialized, 100));
        // With the league switch off, a schedule can only come from the ServerTimer switch.
        settings.SetPushEnabled(PushType.CollectLeague, false);
        var timer = Rules.ServerTimers.Keys.First();
        // The timer falls due two days from now, so the notification has a future time.
        ServerTimers.UpdateCalendar(new List<DbTimer> { new DbTimer { _id = timer, UpdateAt = DateTime.UtcNow.AddDays(2) } });
        Rules.PushMessages["TestEvent"] = new PushMessageRule
        {
            Name = "TestEvent",
            Category = "TestEvent",
            ScheduleOnStart = true,
            Action = new PushActionRule { Id = ActionId.ScheduleServerTimer, ServerTimer = timer }
        };
        // The rule and the calendar are shared statics, so they are restored even when an
        // assertion fails.
        try
        {
            EtceteraAndroid.Recorded.Clear();
            settings.SetPushEnabled(PushType.ServerTimer, true);
            Assert.Contains(EtceteraAndroid.Recorded, call => call.StartsWith("scheduleNotification") && call.Contains("PUSH_TESTEVENT_NAME"));
        }
        finally
        {
            Rules.PushMessages.Remove("TestEvent");
            ServerTimers.UpdateCalendar(new List<DbTimer>());
        }
    }
}
