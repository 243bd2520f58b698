/*
 * A float label whose PercentValue maps a 0–1 fraction onto a 0–100 Value: setting 0.25 stores 25,
 * setting 1.5 is clamped to 100, and the getter divides back by 100.
 */
using System;

using TrollsModel;

using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class FloatLabel : Brimedor.UI.ValueLabel<float>
{

	///////////////////////////////////////////////////////////////////////////////////////////////

	public void Start() { UpdateLayout(); }

	///////////////////////////////////////////////////////////////////////////////////////////////

	public float PercentValue
	{
		get { return Value / 100; }
		set { Value = Mathf.Clamp01( value ) * 100; }
	}

	protected override bool IsEqual( float thisValue, float thatValue )
	{
		return Math.Abs( thatValue - thisValue ) < Mathf.Epsilon;
	}

	public override void Reset()
	{
		base.Reset();
		Format = "{0:N2}";
	}
}
