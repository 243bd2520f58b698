/*
 * Checks how yearly and weekly timed events compute their open window around a given moment,
 * including windows that wrap past the year end or the week end.
 */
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

    /// <summary>
    /// Packs the four out values of NextDuration into one tuple so each test can compare them at
    /// once.
    /// </summary>
    static (DateTime start, DateTime end, TimeSpan untilStart, TimeSpan untilEnd) Window(DateTime now)
    {
        DateTime start, end;
        TimeSpan untilStart, untilEnd;
        Winter.NextDuration(now, out start, out end, out untilStart, out untilEnd);
        return (start, end, untilStart, untilEnd);
    }

    [Fact]
    public void OpenInJanuaryUntilTheEndOfItsLastDay()
    {
        var now = new DateTime(2025, 1, 5, 12, 0, 0);
        var window = Window(now);
        Assert.True(Winter.AvailableAt(now));
        // The January date falls in the window that opened the previous December, and the end is
        // midnight of 11 January, so all of 10 January is included.
        Assert.Equal((new DateTime(2024, 12, 15), new DateTime(2025, 1, 11)), (window.start, window.end));
        Assert.Equal((TimeSpan.Zero, window.end - now), (window.untilStart, window.untilEnd));
    }

    [Fact]
    public void AfterTheWindowTheNextOneOpensInDecember()
    {
        // Exactly at the end instant the window counts as closed, and the next one starts in
        // December of the same year.
        var now = new DateTime(2025, 1, 11);
        var window = Window(now);
        Assert.False(Winter.AvailableAt(now));
        Assert.Equal((new DateTime(2025, 12, 15), new DateTime(2026, 1, 11)), (window.start, window.end));
        Assert.Equal((window.start - now, TimeSpan.Zero), (window.untilStart, window.untilEnd));
    }

    [Fact]
    public void WeeklyWindowFromFridayToTuesdayIsOpenOnTheMondayAfter()
    {
        var weekly = new WeeklyTimedEvent(
            new TimedContentRule { Weekly = new WeeklyTimedContentRule { FromDayOfWeek = 5, ToDayOfWeek = 2, WeekCycleLength = 1 } },
            new ServerTimer(new DbTimer()));
        // 6 January 2025 is a Monday, inside the window that opened on Friday 3 January and closes
        // on Wednesday 8 January at 05:00.
        var now = new DateTime(2025, 1, 6, 12, 0, 0);
        DateTime start, end;
        TimeSpan untilStart, untilEnd;
        weekly.NextDuration(now, out start, out end, out untilStart, out untilEnd);
        Assert.True(weekly.AvailableAt(now));
        Assert.Equal((new DateTime(2025, 1, 3, 5, 0, 0), new DateTime(2025, 1, 8, 5, 0, 0)), (start, end));
    }
}
