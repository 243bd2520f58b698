/*
 * Request body that targets one mail message by its id.
 */
using Polyglot;

public class MailRequest : ServerRequest
{
    public MailRequest(string mailId)
    {
       MailId = mailId;
    }

    public string MailId { get; set; }
}
