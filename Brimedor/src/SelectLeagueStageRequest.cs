/// <summary>
/// Request choosing a league stage by name, reward and stage index.
/// </summary>
public class SelectLeagueStageRequest : ServerRequest {
    public string Name { get; set; }
    public string Reward { get; set; }
    public int StageIndex { get; set; }
}
