/// <summary>
/// Data holder for the league's current day, as a public field.
/// </summary>
public class DbGlobalLeagueState
{
    public int CurrentLeagueDay;

    public DbGlobalLeagueState()
    {
    }
}
