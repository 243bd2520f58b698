/*
 * Keeps a static list of ServerTimer objects rebuilt from server calendar data. Update polls it:
 * once the clock passes NextUpdateAfter while logged in, it asks LoginServer for a new event
 * calendar. UpdateCalendar replaces the list, schedules the next refresh and raises Updated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using UnityEngine;

public class ServerTimers : Singleton<ServerTimers> {
    static readonly List<ServerTimer> TimerList = new List<ServerTimer>();

	public static event Action Updated;

	static DateTime NextUpdateAfter { get; set; }
	public static bool Loaded { get; private set; }

	[UsedImplicitly]
	void Update()
	{
		if (Clock.UtcNow < NextUpdateAfter || !LoginServer.LoggedIn) {
			return;
		}

		// MaxValue stops repeat requests until UpdateCalendar schedules the next refresh.
		NextUpdateAfter = DateTime.MaxValue;

		Singleton<LoginServer>.Instance.UpdateEventCalendar();
	}
	
	public static void UpdateCalendar(List<Brimedor.Db.DbTimer> timers)
	{
		// A null list keeps the previous timers; an empty result leaves Loaded unchanged.
		if (timers != null) {
			TimerList.Clear();

			foreach (var timer in timers) {
				TimerList.Add(new ServerTimer(timer));
			}
		}

		if (TimerList.Count > 0) {
			Loaded = true;
		}
		else {
			Log.Error("ServerTimer", "No server timers available after update.");
		}

		UpdateNextRefreshTime();

		if (Updated != null) {
			Updated();
		}
	}

	static void UpdateNextRefreshTime()
	{
		if (TimerList.Count >= 1) {
			// The next refresh is the earliest UpdateAt but at least an hour away: at 12:00, an
			// earliest time of 12:20 gives 13:00, while 15:00 stays 15:00. With no timers it
			// retries in a minute.
			NextUpdateAfter = TimerList.Select(timer => timer.UpdateAt).Min();

			if (NextUpdateAfter < Clock.UtcNow.AddHours(1)) {
				NextUpdateAfter = Clock.UtcNow.AddHours(1);
			}
		}
		else {
			NextUpdateAfter = Clock.UtcNow.AddMinutes(1);
		}
	}

    public bool HasTickets(string timerName) {
        return Tickets(timerName) > 0;
    }

    public static int Tickets(string timerName)
	{
		var timer = Get(timerName);

		return timer != null ? timer.Tickets : 0;
	}

    public static ServerTimer Get(string timerName)
	{
		ServerTimer timer = TimerList.FirstOrDefault(t => t.Name == timerName);

		// Returns null for an unknown name; the error is logged only once timers exist.
		if (timer == null && TimerList.Count > 0) {
			Log.Error("ServerTimer", "Timer '" + timerName + "' not found in " + RestTools.ToJson(TimerList));
		}

		return timer;
	}

	public static float SecondsUntilCollectable(string timerName)
	{
		var timer = Get(timerName);
		// A missing timer yields float.MaxValue, and an UpdateAt already past yields 0.
		return timer != null ? Mathf.Max(0, (float) (timer.UpdateAt - DateTime.UtcNow).TotalSeconds) : float.MaxValue;
	}

	public void Collect(string timerName)
	{
		HandoutEventRequest request = new HandoutEventRequest {
			TimerId = timerName
		};

		LoginServer.Execute("EventCalendar/Handout", request);
	}
}
