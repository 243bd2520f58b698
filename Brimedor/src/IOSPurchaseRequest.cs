/*
 * Server request carrying one iOS purchase Receipt as a string.
 */
using UnityEngine;
using System.Security.Cryptography;
using UnityEngine.Scripting;

public class IOSPurchaseRequest : ServerRequest {
	public IOSPurchaseRequest () {}

	public string Receipt {
		get;
		set;
	}
}
