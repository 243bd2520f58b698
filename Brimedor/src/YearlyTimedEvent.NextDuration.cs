using System;

public partial class YearlyTimedEvent
{
	/// <summary>
	/// The window runs from midnight of FromDay in FromMonth to the end of ToDay in ToMonth, across
	/// the year end when ToMonth comes before FromMonth. 29 February falls on 1 March in other
	/// years.
	/// </summary>
	public override void NextDuration(DateTime now, out DateTime startTime, out DateTime endTime,
		out TimeSpan timeUntilStart, out TimeSpan timeUntilEnd)
	{
		startTime = DayOfYear(now.Year, FromMonth, FromDay, now.Kind);
		endTime = DayOfYear(now.Year, ToMonth, ToDay, now.Kind).AddDays(1);
		if (endTime <= startTime)
		{
			endTime = endTime.AddYears(1);
		}

		// A window that wraps the year end may have opened last year and still run; one already
		// over gives next year's.
		if (now < startTime && now < endTime.AddYears(-1))
		{
			startTime = startTime.AddYears(-1);
			endTime = endTime.AddYears(-1);
		}
		else if (now >= endTime)
		{
			startTime = startTime.AddYears(1);
			endTime = endTime.AddYears(1);
		}

		if (now >= startTime && now < endTime)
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

	private static DateTime DayOfYear(int year, int month, int day, DateTimeKind kind)
	{
		return new DateTime(year, 1, 1, 0, 0, 0, kind).AddMonths(month - 1).AddDays(day - 1);
	}
}
