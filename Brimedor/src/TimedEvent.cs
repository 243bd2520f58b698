/*
 * Abstract base for timed content that wraps one TimedContentRule and its ServerTimer. It exposes
 * the rule's campaign, category, day thresholds and name as read-only values. Subclasses decide
 * availability and compute the next window from the weekly or yearly part of the rule.
 */
using System;
using JetBrains.Annotations;
using TrollsModel.Rules;

public abstract class TimedEvent : IEventTime
{
	[NotNull] private TimedContentRule Rule { get; set; }

	public string Campaign {
		get { return Rule.Campaign; }
	}

	public TimedContentCategory Category {
		get { return Rule.Category; }
	}

	public int ChapterIndex {
		get { return Rule.ChapterIndex; }
	}

	public int DaysSinceAccountCreation {
		get { return Rule.DaysSinceAccountCreation; }
	}

	public int DaysSinceLastPremiumPurchase {
		get { return Rule.DaysSinceLastPremiumPurchase; }
	}

	public HolidayEventType HolidayEvent {
		get { return Rule.HolidayEvent; }
	}

	public string Name {
		get { return Rule.Name; }
	}

	public ServerTimer ServerTimer { get; private set; }

	protected YearlyTimedContentRule YearlyRule {
		get { return Rule.Yearly; }
	}

	protected WeeklyTimedContentRule WeeklyRule {
		get { return Rule.Weekly; }
	}


	public TimedEvent([NotNull]TimedContentRule rule, [NotNull] ServerTimer serverTimer)
	{
		// Both arguments are checked up front so every getter can dereference Rule without its own
		// null check.
		if (rule == null)
		{
			throw new ArgumentNullException("rule");
		}

		if (serverTimer == null)
		{
			throw new ArgumentNullException("serverTimer");
		}

		Rule = rule;
		ServerTimer = serverTimer;
	}

	public abstract bool AvailableAt(DateTime now);

	public abstract void NextDuration(DateTime now, out DateTime fromTime, out DateTime toTime,
		out TimeSpan timeUntilStart, out TimeSpan timeUntilEnd);
}
