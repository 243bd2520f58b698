/*
 * Request body carrying the name for a guest player.
 */
using UnityEngine;

public class SetGuestRequest : ServerRequest
{
    public SetGuestRequest()
    {
    }

    public string GuestName { get; set; }
}
