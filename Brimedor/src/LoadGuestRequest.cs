/*
 * Guest-load body holding only GuestId, with no inherited PlayerId.
 */
using UnityEngine;

public class LoadGuestRequest
{
    public LoadGuestRequest()
    {
    }

    public string GuestId{ get; set; }
}
