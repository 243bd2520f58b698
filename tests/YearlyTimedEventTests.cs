using System;
using Brimedor.Db;
using TrollsModel.Rules;
using Xunit;

/// <summary>
/// A yearly event's window (15 December to 10 January here) across the year end.
/// </summary>
public class YearlyTimedEventTests
{
    static readonly YearlyTimedEvent Winter = new YearlyTimedEvent(
        new TimedContentRule { Yearly = new YearlyTimedContentRule { FromMonth = 12, FromDay = 15, ToMonth = 1, ToDay = 10 } },
        new ServerTimer(new DbTimer()));

    [Fact]
    public void OpenInJanuaryUntilTheEndOfItsLastDay()
    {
        var now = new DateTime(2025, 1, 5, 12, 0, 0);
        DateTime start, end;
        TimeSpan untilStart, untilEnd;
        Winter.NextDuration(now, out start, out end, out untilStart, out untilEnd);

        Assert.True(Winter.AvailableAt(now));
        Assert.Equal(new DateTime(2024, 12, 15), start);
        Assert.Equal(new DateTime(2025, 1, 11), end);
        Assert.Equal(TimeSpan.Zero, untilStart);
        Assert.Equal(end - now, untilEnd);
    }

    [Fact]
    public void AfterTheWindowTheNextOneOpensInDecember()
    {
        var now = new DateTime(2025, 1, 11);
        DateTime start, end;
        TimeSpan untilStart, untilEnd;
        Winter.NextDuration(now, out start, out end, out untilStart, out untilEnd);

        Assert.False(Winter.AvailableAt(now));
        Assert.Equal(new DateTime(2025, 12, 15), start);
        Assert.Equal(new DateTime(2026, 1, 11), end);
        Assert.Equal(start - now, untilStart);
        Assert.Equal(TimeSpan.Zero, untilEnd);
    }
}
