/*
 * Keeps the list of timed events in step with server timers and rules. Each ServerTimers.Updated
 * event starts a coroutine that waits frame by frame until rules and timers are both loaded, then
 * rebuilds the list. Queries filter that list by the clock and by the player's account and
 * premium-purchase age.
 */
using JetBrains.Annotations;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TrollsModel.Rules;

public static class TimedEventCollectionExtension
{
	public static TimedEvent TryGetValue(this List<TimedEvent> collection,
		[NotNull] string name)
	{
		for (int i = 0; i < collection.Count; i++)
		{
			var timedEvent = collection[i];
			if (timedEvent == null)
			{
				continue;
			}

			// The lookup is a linear scan that returns the first case-sensitive match; name must
			// be non-null because Equals is called on it.
			if (name.Equals(timedEvent.Name))
			{
				return timedEvent;
			}
		}

		return null;
	}
}

public class TimedEvents : Singleton<TimedEvents>
{
	private readonly List<TimedEvent> events = new List<TimedEvent>();

	protected override void Initialize()
	{
		ServerTimers.Updated += OnServerTimersUpdated;
	}

	private void OnServerTimersUpdated()
	{
		StartCoroutine(UpdateTimedEvents());
	}

	// update is due to asynchronous rules + timers
	private IEnumerator UpdateTimedEvents()
	{
		while (!Rules.IsLoaded)
		{
			yield return null;
		}

		while (!ServerTimers.Loaded)
		{
			yield return null;
		}

		// The old list stays in use while waiting and is replaced only once both sources are
		// ready.
		events.Clear();

		foreach (var rule in Rules.TimedContent.Values)
		{
			var eventName = rule.Name;
			// Each rule uses the timer named by its category plus the suffix TimedContent; rules
			// without that timer are skipped.
			var serverTimerName = rule.Category + "TimedContent";
			var serverTimer = ServerTimers.Get(serverTimerName);
			if (serverTimer == null)
			{
				Log.Error("TimedContent", "TimedEvent '" + eventName + "' not added. Server timer '" + serverTimerName + "' not found.", this);
				continue;
			}

			// A rule that has both weekly and yearly parts becomes a weekly event.
			if (rule.Weekly != null)
			{
				events.Add(new WeeklyTimedEvent(rule, serverTimer));
			}
			else if (rule.Yearly != null)
			{
				events.Add(new YearlyTimedEvent(rule, serverTimer));
			}
			else
			{
				Log.Error("TimedContent", "TimedEvent '" + eventName + "' not added. Weekly or yearly required.", this);
			}
		}
	}

	public IEnumerable<TimedEvent> AllAvailableNow
	{
		// The filter runs lazily, so each enumeration uses the clock at that moment.
		get { return events.Where(Available); }
	}

	public IEnumerable<TimedEvent> AllEvents
	{
		get { return events; }
	}

	private bool Available(TimedEvent timedEvent)
	{
		if (!timedEvent.AvailableAt(Clock.UtcNow))
		{
			return false;
		}

		// TimeSpan.Days truncates, so an account 2 days 23 hours old fails a 3-day threshold.
		if (AccountAge.Days < timedEvent.DaysSinceAccountCreation)
		{
			return false;
		}

		if (PremiumPurchasedAge.Days < timedEvent.DaysSinceLastPremiumPurchase)
		{
			return false;
		}

		return true;
	}
	public bool IsAvailableNow(string timedEventName)
	{
		var timedEvent = Get(timedEventName);
		// Unlike AllAvailableNow, this ignores the account-age and premium-purchase thresholds.
		return timedEvent != null && timedEvent.AvailableAt(Clock.UtcNow);
	}

	private TimedEvent Get(string timedEventName)
	{
		return events.TryGetValue(timedEventName);
	}

	private TimeSpan AccountAge {
		get { return Clock.UtcNow - GameProgress.Instance.Data.UtcCreatedTime; }
	}

	private TimeSpan PremiumPurchasedAge {
		get { return Clock.UtcNow - GameProgress.Instance.Data.UtcLastPremiumPurchaseTime; }
	}
}
