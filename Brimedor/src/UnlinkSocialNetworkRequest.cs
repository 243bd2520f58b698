/// <summary>
/// Request naming a social network and the player's id to unlink.
/// </summary>
internal class UnlinkSocialNetworkRequest : ServerRequest
{
    public string SocialNetwork;
    public string SocialNetworkId;
}
