/*
 * Adds a Seconds count to the inherited upgrade id fields.
 */
using UnityEngine;
using System.Security.Cryptography;
using UnityEngine.Scripting;
using TrollsModel;

public class StartUpgradeRequest : UpgradeRequest {
	public int Seconds;
	public StartUpgradeRequest () {}
}
