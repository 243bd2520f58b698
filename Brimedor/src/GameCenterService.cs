
/// <summary>
/// Holds an Authenticate method with no body, reached through the singleton.
/// </summary>
public class GameCenterService : Singleton<GameCenterService>
{
    public void Authenticate()
    {

    }
}
