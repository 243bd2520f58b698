/// <summary>
/// What the battle's progress bar shows; each type has a state of the same name.
/// </summary>
public enum ProgressBarType
{
    Round,
    Progress,
    BossHealth,
    GatherMoonstone,
    Heal,
    Timer
}
