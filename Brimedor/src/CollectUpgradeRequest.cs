/*
 * Carries Gems and Gold counts on top of the upgrade ids.
 */
using UnityEngine;
using System.Security.Cryptography;
using UnityEngine.Scripting;
using TrollsModel;

public class CollectUpgradeRequest : UpgradeRequest {
	public int Gems;
	public int Gold;

	public CollectUpgradeRequest () {}
}
