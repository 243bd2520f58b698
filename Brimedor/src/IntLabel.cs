/*
 * Integer value label that compares by equality and draws once on Start. Reset sets its format to
 * "{0:N0}", a whole number with group separators, so 12345 shows as 12,345 in a comma-grouping
 * culture.
 */
using System;
using UnityEngine;
using Brimedor.UI;

[Serializable]
public class IntLabel : ValueLabel<int>
{
    #region Initialization
    public void Start()
    {
        UpdateLayout();
    }

	protected override bool IsEqual(int thisValue, int thatValue)
	{
		return thatValue == thisValue;
	}

    public override void Reset()
    {
        base.Reset();
        Format = "{0:N0}";
    }
    #endregion
}
