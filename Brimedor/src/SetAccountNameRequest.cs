/// <summary>
/// Request to set the account name, carrying a gem cost and gem count.
/// </summary>
internal class SetAccountNameRequest : ServerRequest
{
    public string AccountName { get; set; }
    public int GemCost { get; set; }
    public int Gems { get; set; }
}
