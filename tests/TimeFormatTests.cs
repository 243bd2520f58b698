/*
 * Checks that TimeFormat.ToString shows a duration by its largest unit and the next one, leaving
 * out a zero remainder, and rounds partial seconds up.
 */
using System;
using Xunit;

public class TimeFormatTests
{
    [Theory]
    [InlineData(3725, "1h 2m")]
    [InlineData(90061, "1d 1h")]
    [InlineData(1209600, "2w")]
    [InlineData(45, "45s")]
    public void ShowsTheLargestUnitAndOneMore(int seconds, string expected)
    {
        Assert.Equal(expected, TimeFormat.ToString(seconds));
    }

    [Fact]
    public void PartialSecondsRoundUp()
    {
        // 59.2 seconds rounds up to 60, shown as 1m.
        Assert.Equal("1m", TimeFormat.ToString(59.2f));
        Assert.Equal("1h 2m", TimeFormat.ToString(TimeSpan.FromSeconds(3725)));
    }
}
