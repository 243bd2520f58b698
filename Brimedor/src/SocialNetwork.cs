/// <summary>
/// The social networks an account can be linked to; the name is what the server is sent.
/// </summary>
public enum SocialNetwork
{
    PlayGames,
    Facebook,
}
