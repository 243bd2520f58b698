/// <summary>
/// Login request carrying the player's Facebook, Game Center and Play Games ids, device platform,
/// maker, model and generation, client version and an editor flag.
/// </summary>
public class PlayerLoginRequest : ServerRequest
{
    public string FacebookId;
    public string GameCenterId;
    public string PlayGamesId;
    
    public string DevicePlatform { get; set; }
    public string DeviceManufacturer { get; set; }
    public string DeviceModel { get; set; }
    public string DeviceGeneration { get; set; }

    public string ClientVersion;

    public bool Editor { get; set; }
}
