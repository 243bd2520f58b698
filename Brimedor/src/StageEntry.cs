/*
 * A weighted entry naming a stage, counted as valid only while the application is not playing.
 */
using System;
using UnityEngine;

[Serializable]
public class StageEntry : WeightedEntry
{
	[SerializeField] [RequiredField] private string stageName;
	public string StageName { get { return this.stageName; } }

	public override bool IsValid {
		get { return !Application.isPlaying; }
	}

	public override string ToString()
	{
		return "StageEntry Stage: " + StageName + ", valid: " + IsValid;
	}
}
