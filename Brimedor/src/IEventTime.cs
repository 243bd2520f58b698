using System;

/// <summary>
/// When something is open: whether at a given time, and its current or next window.
/// </summary>
public interface IEventTime
{
	bool AvailableAt(DateTime now);

	void NextDuration(DateTime now, out DateTime fromTime, out DateTime toTime,
		out TimeSpan timeUntilStart, out TimeSpan timeUntilEnd);
}
