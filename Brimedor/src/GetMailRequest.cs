/*
 * Single shared mail-fetch request that carries the currently selected language. Its MergeWith
 * returns true for any argument and changes nothing.
 */
using Polyglot;

public class GetMailRequest : ServerRequest
{
    private GetMailRequest()
    {
    }

    public string Language { get { return Localization.Instance.SelectedLanguage.ToString(); } }

    public override bool MergeWith(ServerRequest requestToMerge)
    {
        return true;
    }

    public static readonly GetMailRequest Default = new GetMailRequest();
}
