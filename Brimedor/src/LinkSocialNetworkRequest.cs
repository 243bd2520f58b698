/// <summary>
/// Request naming a social network plus the player's id and name there.
/// </summary>
internal class LinkSocialNetworkRequest : ServerRequest
{
    public string SocialNetwork;
    public string SocialNetworkId;
    public string SocialNetworkName;
}
