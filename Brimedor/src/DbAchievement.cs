/// <summary>
/// Holds an achievement record with a string id and a level starting at zero.
/// </summary>
public class DbAchievement
{
    public string _id;
    public int Level = 0;
}
