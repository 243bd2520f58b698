/// <summary>
/// One level's required experience with its gold, gem and supply rewards.
/// </summary>
public class DbLevelUp
{
    public int Level;
    public int RequiredExperience;
    public int GoldReward;
    public int GemReward;
    public int SupplyReward;

    public DbLevelUp()
    {
    }
}
