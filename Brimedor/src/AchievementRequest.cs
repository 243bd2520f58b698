/*
 * Request body naming an achievement and the level collected for it.
 */
using Brimedor;
using UnityEngine;

public class AchievementRequest : ServerRequest
{
    public AchievementRequest( )
    {
    }

    public string AchievementId { get; set; }
    public int CollectedLevel { get; set; }
}
