/*
 * Server request payload pairing a currency Id with an Amount.
 */
using UnityEngine;
using System.Security.Cryptography;
using UnityEngine.Scripting;
using TrollsModel;

public class CurrencyRequest : ServerRequest {
	public int Id;
	public int Amount;

	public CurrencyRequest () {}
}
