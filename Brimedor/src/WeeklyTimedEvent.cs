/*
 * Computes a repeating weekly window. Weeks are counted from DateTime tick zero and grouped into
 * cycles of WeekCycleLength weeks. The event runs in week WeekNumber of each cycle, from
 * FromDayOfWeek to ToDayOfWeek, with both edges at 05:00. AvailableAt gets the window from
 * NextDuration and tests now against it as a half-open range.
 */
using System;
using System.Globalization;
using JetBrains.Annotations;
using TrollsModel.Rules;

public class WeeklyTimedEvent : TimedEvent
{
	[NotNull] private static readonly GregorianCalendar Calendar = new GregorianCalendar();
	private static readonly DateTime OriginUtc = new DateTime(0, DateTimeKind.Utc);

	private const int ResetHour = 5;

	public WeeklyTimedEvent([NotNull] TimedContentRule rule, [NotNull] ServerTimer serverTimer)
		: base(rule, serverTimer)
	{
	}

	public static int FindWeeksSinceOrigin(DateTime dateTime)
	{
		// Tick zero falls on a Monday, so each counted week starts on a Monday.
		var ticks = dateTime.Ticks;
		var ticksPerWeek = TimeSpan.TicksPerDay * 7;
		return (int) (ticks / ticksPerWeek);
	}

	public override bool AvailableAt(DateTime now)
	{
		DateTime startTime;
		DateTime endTime;

		TimeSpan timeUntilStart,
			timeUntilEnd;
		NextDuration(now, out startTime, out endTime, out timeUntilStart, out timeUntilEnd);

		return now >= startTime && now < endTime;
	}

	private int WeekNumber {
		get { return WeeklyRule.WeekNumber; }
	}

	private int WeekCycleLength {
		get { return WeeklyRule.WeekCycleLength; }
	}

	private int FromDayOfWeek {
		get { return WeeklyRule.FromDayOfWeek; }
	}

	private int ToDayOfWeek {
		get { return WeeklyRule.ToDayOfWeek; }
	}

	public override void NextDuration(DateTime now, out DateTime startTime, out DateTime endTime,
		out TimeSpan timeUntilStart, out TimeSpan timeUntilEnd)
	{
		var weeksSinceOrigin = FindWeeksSinceOrigin(now);
		// Integer division rounds down to the cycle start. For example, week 1001 with a 2-week
		// cycle gives 1000, and WeekNumber 1 then selects week 1001. A zero cycle length throws.
		var weekNumberOffset = weeksSinceOrigin/WeekCycleLength*WeekCycleLength;
		var absoluteWeekNumber = weekNumberOffset + WeekNumber;

		var startDateTime = Calendar.AddWeeks(OriginUtc, absoluteWeekNumber);

		// FromDayOfWeek 1 maps to Monday and 0 to Sunday, the seventh day.
		startTime = startDateTime
			.AddDays(FromDayOfWeek > 0 ? FromDayOfWeek - 1: 6)
			.AddHours(ResetHour);

		var numberOfDays = ToDayOfWeek - FromDayOfWeek + 1;
		// Windows that wrap past the week end add 7; for example, 5 to 0 gives -4, which becomes 3
		// days.
		if (numberOfDays <= 0)
		{
			numberOfDays += 7;
		}

		endTime = startTime.AddDays(numberOfDays);

		// A window from the previous cycle that wraps past the week end may still be open.
		if (startTime > now)
		{
			var previousStartTime = Calendar.AddWeeks(startTime, -WeekCycleLength);
			var previousEndTime = Calendar.AddWeeks(endTime, -WeekCycleLength);
			if (previousStartTime <= now && previousEndTime > now)
			{
				startTime = previousStartTime;
				endTime = previousEndTime;
			}
		}

		// A window that is already over moves forward one cycle.
		if (startTime < now && endTime < now)
		{			
			startTime = Calendar.AddWeeks(startTime, WeekCycleLength);
			endTime = Calendar.AddWeeks(endTime, WeekCycleLength);
		}

		if (now >= startTime && now <= endTime)
		{
			timeUntilStart = TimeSpan.Zero;
			timeUntilEnd = endTime - now;
		}
		else
		{
			timeUntilStart = startTime - now;
			timeUntilEnd = TimeSpan.Zero;
		}
	}
}
