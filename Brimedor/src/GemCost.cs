/// <summary>
/// Converts waiting time and gold into gem prices by linear interpolation between configured anchor
/// points. Time uses the per-minute, per-hour, per-day and per-week gem amounts, and gold uses a
/// list of limit and price pairs. Inputs of zero or less cost nothing.
/// </summary>
public static class GemCost
{
	private const int SecondsPerMinute = 60;
	private const int SecondsPerHour = 3600;
	private const int SecondsPerDay = 86400;
	private const int SecondsPerWeek = 604800;

	private static int GemsPerMinute
	{
		get { return Rules.Settings.TimeConversion.GemsPerMinute; }
	}

	private static int GemsPerHour
	{
		get { return Rules.Settings.TimeConversion.GemsPerHour; }
	}

	private static int GemsPerDay
	{
		get { return Rules.Settings.TimeConversion.GemsPerDay; }
	}

	private static int GemsPerWeek
	{
		get { return Rules.Settings.TimeConversion.GemsPerWeek; }
	}

	public static int SecondsToGems(int seconds)
	{
		if (seconds <= 0)
			return 0;

		if (seconds <= SecondsPerMinute)
			return GemsPerMinute;

		if (seconds <= SecondsPerHour)
			return (GemsPerHour - GemsPerMinute) * (seconds - SecondsPerMinute) / (SecondsPerHour - SecondsPerMinute) + GemsPerMinute;

		if (seconds <= SecondsPerDay)
			return (GemsPerDay - GemsPerHour) * (seconds - SecondsPerHour) / (SecondsPerDay - SecondsPerHour) + GemsPerHour;

		// Beyond a day the price follows the day-to-week line, so times longer than a week keep
		// rising above GemsPerWeek.
		return (GemsPerWeek - GemsPerDay) * (seconds - SecondsPerDay) / (SecondsPerWeek - SecondsPerDay) + GemsPerDay;
	}

	public static int GoldToGems(int gold)
	{
		if (gold <= 0)
			return 0;

		var priceLimits = Rules.Settings.GoldConversion.PriceLimits;

		if (gold <= priceLimits[0].Limit)
			return priceLimits[0].Price;

		for (int i = 1; i < priceLimits.Count; i++)
		{
			var min = priceLimits[i - 1];
			var max = priceLimits[i];
			// The last segment also catches gold above the final limit and extends its line past
			// the last price.
			if ((gold > min.Limit && gold <= max.Limit) || i == priceLimits.Count - 1)
			{
				return (max.Price - min.Price)*(gold - min.Limit)/(max.Limit - min.Limit) + min.Price;
			}
		}

		return 0;
	}
}
