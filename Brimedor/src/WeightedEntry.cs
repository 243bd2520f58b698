/*
 * A serializable weight, defaulting to 1, that is valid unless a subclass overrides IsValid.
 */
using System;
using UnityEngine;

[Serializable]
public class WeightedEntry : IWeightedEntry
{
	[SerializeField] [Count(typeof(WeightedEntry), typeof(float), "%")] private float weight = 1;
	public float Weight {
		get { return this.weight; }
		set { this.weight = value; }
	}

	public virtual bool IsValid {
		get { return true; }
	}
}
