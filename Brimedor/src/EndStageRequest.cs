/*
 * Request sent when a stage ends, carrying the stage id, army spell and unit lists, stars and kill
 * score.
 */
using System.Collections.Generic;

public class EndStageRequest : ServerRequest
{
    public string CurrentStageId { get; set; }
    public List<int> ArmySpells { get; set; }
    public List<int> ArmyUnits { get; set; }
    public int Stars { get; set; }
    public int KillScore { get; set; }
}
