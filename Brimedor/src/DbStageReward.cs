/// <summary>
/// Wraps a stage's XP reward; ToString prefixes it with "XPReward: ".
/// </summary>
public class DbStageReward
{
    public DbXPReward XPReward;

    public override string ToString()
    {
        return "XPReward: " + XPReward;
    }
}
