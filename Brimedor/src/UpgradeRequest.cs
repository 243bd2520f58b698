using System.Collections.Generic;
using UnityEngine;
using System.Security.Cryptography;
using UnityEngine.Scripting;
using TrollsModel;
using TrollsModel.Rules;

public class UpgradeRequest : ServerRequest {
	public UpgradeRequest () {}

	/// <summary>
	/// The id of the upgrade.
	/// </summary>
	/// <value>The Id of the upgrade.</value>
	public TrollsModel.Rules.UpgradeId UpgradeId {
		get;
		set;
	}

    /// <summary>
    /// Separate from UpgradeId and stays null, not empty, until assigned; subclasses inherit both.
    /// </summary>
    public List<TrollsModel.Rules.UpgradeId> UpgradeIds {
        get;
        set;
    }
}
