/*
 * Request body naming a league group by its id.
 */
using Brimedor;
using UnityEngine;

public class LeagueServerRequest : ServerRequest
{
    public LeagueServerRequest( )
    {
    }

    public string LeagueGroupId { get; set; }
}
