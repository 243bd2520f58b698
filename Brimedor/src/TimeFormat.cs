/*
 * Formats a duration as a compact string of its largest nonzero unit plus the next smaller one,
 * with each overload passing its value down to the int version.
 */
using UnityEngine;
using System;

public static class TimeFormat
{
    public static string ToString( TimeSpan timeSpan )
    {
        return ToString( timeSpan.TotalSeconds);
    }

    public static string ToString( double totalSeconds )
    {
        return ToString( (float)totalSeconds );
    }

    public static string ToString( float totalSeconds )
    {
        // Rounding up means 0.2 seconds prints "1s" and 59.5 seconds prints "1m".
        return ToString( Mathf.CeilToInt( totalSeconds ) );
    }

    public static string ToString( int totalSeconds )
    {
        // Every unit but weeks is a remainder after the larger units are removed, so 90061 seconds
        // splits into 1d 1h 1m 1s.
        int weeks = totalSeconds / 60 / 60 / 24 / 7;
        int days = totalSeconds / 60 / 60 / 24 % 7;
        int hours = totalSeconds / 60 / 60 % 24;
        int minutes = totalSeconds / 60 % 60;
        int seconds = totalSeconds % 60;

        // A zero second unit is left out, so 3600 gives "1h". Anything below the second unit is
        // dropped without rounding, so 90061 gives "1d 1h".
        if( weeks >= 1 && days == 0 )
            return string.Format( "{0}w", weeks );
        else if( weeks >= 1 )
            return string.Format( "{0}w {1}d", weeks, days );
        else if( days >= 1 && hours == 0 )
            return string.Format( "{0}d", days );
        else if( days >= 1 )
            return string.Format( "{0}d {1}h", days, hours );
        else if( hours >= 1 && minutes == 0 )
            return string.Format( "{0}h", hours );
        else if( hours >= 1 )
            return string.Format( "{0}h {1}m", hours, minutes );
        else if( minutes >= 1 && seconds == 0 )
            return string.Format( "{0}m", minutes );
        else if( minutes >= 1 )
            return string.Format( "{0}m {1}s", minutes, seconds );
        else
            return string.Format( "{0}s", seconds );
    }
}
