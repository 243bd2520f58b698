/*
 * Server request carrying a Google purchase Receipt string and its Signature string.
 */
using UnityEngine;
using System.Security.Cryptography;
using UnityEngine.Scripting;

public class GooglePurchaseRequest : ServerRequest {
	public GooglePurchaseRequest () {}

	public string Receipt {
		get;
		set;
	}

    public string Signature {
		get;
		set;
	}
}
