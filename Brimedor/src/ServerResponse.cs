/// <summary>
/// Response type with only an empty constructor and no data.
/// </summary>
public class ServerResponse
{
    public ServerResponse()
    {
    }
}
