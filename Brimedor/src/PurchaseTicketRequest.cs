/*
 * Ticket purchase body: the event timer, the currency and amount, and a flag for watching an ad
 * for the ticket.
 */
using Brimedor;
using UnityEngine;

public class PurchaseTicketRequest : ServerRequest
{
    public PurchaseTicketRequest()
    {
    }

    public string TimerId { get; set; }
    public TrollsModel.Rules.Currency Currency { get; set; }
    public int Amount { get; set; }
    public bool WatchAdForTicket { get; set; }
}
