/*
 * Request body identifying a handout event by its timer id.
 */
using Brimedor;

public class HandoutEventRequest : ServerRequest
{
    public HandoutEventRequest()
    {
    }

    public string TimerId { get; set; }
}
