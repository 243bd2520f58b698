/*
 * Holds tallies for a stage: three star counters and the numbers of victories, defeats and
 * surrenders. TotalStars and Total are derived, and Newtonsoft JSON skips them. ToString shows the
 * win rate, the defeat-plus-surrender rate and the star rate as percentages of all outcomes, and
 * ToCSV writes one comma-separated row.
 */
using System.Text;

public class StageResult {
    public StageResult() {}
    public int Stars1 { get; set; }
    public int Stars2 { get; set; }
    public int Stars3 { get; set; }

    [Newtonsoft.Json.JsonIgnore]
    public int TotalStars {
        get { return Stars1 + Stars2 + Stars3; }
    }

    public int Victory { get; set; }

    public int Defeat { get; set; }

    public int Surrender { get; set; }

    [Newtonsoft.Json.JsonIgnore]
    public int Total {
        get { return Victory + Defeat + Surrender; }
    }
    
    public override string ToString()
    {
        // For example, Victory 3, Defeat 1, Surrender 0 and stars 2, 1 and 0 give Total 4 and
        // rates of 75.00%, 25.00% and 75.00%. With Total 0, the float division yields NaN rather
        // than throwing.
        return Percentage( Victory, Total ) + " / " + Percentage( Defeat + Surrender, Total ) + " / "
               + Percentage( TotalStars, Total ) + " (Total: " + Total
               + ", Victory: " + Victory
               + ", Defeat: " + Defeat
               + ", Surrender: " + Surrender
               + ")";
    }

    /// <summary>
    /// Column order is index, Stars1, Stars2, Stars3, Victory, Defeat, Surrender. A null result
    /// writes the index followed by six zeros, for example 5,0,0,0,0,0,0.
    /// </summary>
    public static string ToCSV( int index, StageResult result )
    {
        var sb = new StringBuilder();
        sb.Append( index ).Append( ',' );
        sb.Append( ( result != null ) ? result.Stars1 : 0 ).Append( ',' );
        sb.Append( ( result != null ) ? result.Stars2 : 0 ).Append( ',' );
        sb.Append( ( result != null ) ? result.Stars3 : 0 ).Append( ',' );
        sb.Append( ( result != null ) ? result.Victory : 0 ).Append( ',' );
        sb.Append( ( result != null ) ? result.Defeat : 0 ).Append( ',' );
        sb.Append( ( result != null ) ? result.Surrender : 0 );
        return sb.ToString();
    }

    /// <summary>
    /// Because total is a float, the division is not integer division: 3 out of 4 gives 0.75,
    /// formatted with two decimals in the current culture.
    /// </summary>
    private static string Percentage( int count, float total )
    {
        return string.Format( "{0:P2}", count / total );
    }
}
