/*
 * Checks whether a date falls in a yearly month-and-day range, ignoring the year and the time of
 * day. A range whose FromMonth comes after ToMonth wraps over the new year.
 */
using TrollsModel.Rules;

using JetBrains.Annotations;
using System;

public partial class YearlyTimedEvent : TimedEvent
{
	private int FromMonth {
		get { return YearlyRule.FromMonth; }
	}

	private int FromDay {
		get { return YearlyRule.FromDay; }
	}

	private int ToMonth {
		get { return YearlyRule.ToMonth; }
	}

	private int ToDay {
		get { return YearlyRule.ToDay; }
	}

	public YearlyTimedEvent([NotNull] TimedContentRule rule, [NotNull] ServerTimer serverTimer)
		: base(rule, serverTimer)
	{
	}

	public override bool AvailableAt(DateTime now)
	{
		var month = now.Month;
		var day = now.Day;

		if (FromMonth <= ToMonth)
		{
			if (month < FromMonth || month > ToMonth)
			{
				return false;
			}
		}
		else
		{
			// In a wrapping range such as November to February, only the months strictly between
			// the two are rejected.
			if (month < FromMonth && month > ToMonth)
			{
				return false;
			}
		}

		if (month == FromMonth && day < FromDay)
		{
			return false;
		}

		if (month == ToMonth && day > ToDay)
		{
			return false;
		}

		return true;
	}
}
