/*
 * Server request naming an offer by string Id, with an AdWatched flag.
 */
using UnityEngine;
using System.Security.Cryptography;
using UnityEngine.Scripting;
using TrollsModel;

public class PurchaseOfferRequest : ServerRequest {
	public string Id;
	public PurchaseOfferRequest () {}

    public bool AdWatched {
        get;
        set;
    }
}
