/*
 * Animates an IntLabel counting toward a target set through TargetValue or JumpToValue. Each
 * Update moves CurrentValue by a step that finishes within about MaxDuration, or snaps straight to
 * the target when Jump is set or Count is off. While the value changes, the optional scale objects
 * get a random enlargement, and they return to scale 1 on arrival. With fade in/out on, each new
 * target pushes a hide deadline later. The counter hides once counting is done and that deadline
 * has passed.
 */
using System;
using JetBrains.Annotations;
using Brimedor;
using UnityEngine;
using Random = UnityEngine.Random;

public class LabelCounter : BehaviourExt
{
	private const float FadeTime = 0.2f;
	
	#region Initialization
	[SerializeField]
	private GameObject scaleObj;
	
	[SerializeField]
	private GameObject scaleIcon;

	/// <summary>
	/// Jump starts true, so the first target snaps into place instead of counting up from 0.
	/// </summary>
	public LabelCounter()
	{
		Jump = true;
	}

	/// <summary>
	/// Shows 0 at once. The counter starts hidden when fade in/out is on.
	/// </summary>
	[UsedImplicitly]
	public void Awake()
	{
		SetValue(0);
		if (isFadeInOut)
		{
			Hide();
		}
		else
		{
			Show();
		}
	}
	#endregion

	#region Properties
	/// <summary>This is the percent of the original size that we will animate to when the value changes.</summary>
	public float ScalePercent = .5f;

	[SerializeField]
	private float countSpeed = 100;

	public float CountSpeed
	{
		get
		{
			return countSpeed;
		}
		set
		{
			countSpeed = value;
		}
	}

	public bool Count = true;
	public float MaxDuration = 1;

	private bool isShowing = true;

	private float targetValue;

	private bool Done
	{
		get { return Math.Abs(CurrentValue - targetValue) < Mathf.Epsilon; }
	}

	public bool Jump
	{
		private get; set;
	}

	public float CurrentValue { get; set; }

	public int TargetValue
	{
		get { return Mathf.FloorToInt(targetValue); }
		set
		{
			// Assigning the current target again returns early, so it neither restarts counting
			// nor extends the fade deadline.
			if (Math.Abs(value - targetValue) < Mathf.Epsilon)
			{
				return;
			}
			targetValue = value;
			// Speed needed to cover the gap in MaxDuration. For example, 0 to 500 with MaxDuration
			// 1 gives 500 per second, which beats the default CountSpeed of 100.
			minSpeed = Mathf.Abs(targetValue - CurrentValue) / MaxDuration;
			startedCounting = true;

			if (isFadeInOut)
			{
				IncreaseFadeOutTime();
			}
		}
	}

	private float minSpeed;

	private bool startedCounting;

	public bool IsAtTargetValue
	{
		get { return Math.Abs(targetValue - CurrentValue) < Mathf.Epsilon; }
	}


	#endregion

	[SerializeField]
	private bool isFadeInOut;
	private float fadeOutTime = -1;

	private void IncreaseFadeOutTime()
	{
		// The deadline is now plus 2.2 seconds, and it only ever moves later.
		float fadeTime = Time.time + FadeTime + 2;
		if (fadeTime > fadeOutTime)
		{
			fadeOutTime = fadeTime;
		}
	}

	public void Show()
	{
		if (isShowing)
		{
			return;
		}
		isShowing = true;

		if (isFadeInOut)
		{
			IncreaseFadeOutTime();
		}
	}

	private void Hide()
	{
		if (!isShowing)
		{
			return;
		}
		isShowing = false;
	}

	public void JumpToValue(int value)
	{
		TargetValue = value;
		Jump = true;
	}

	[SerializeField]
	private GameObject[] fadeObjects;

	[UsedImplicitly]
	public void Update()
	{
		float oldCurrValue = CurrentValue;
		// Snaps when Jump is set and the value differs, or always when Count is off. Jump is
		// cleared afterwards, so later targets count normally.
		if ((Math.Abs(CurrentValue - targetValue) > Mathf.Epsilon && Jump) || !Count)
		{
			CurrentValue = targetValue;
			Jump = false;
		}
		else
		{
			// The step is clamped so the value never passes the target. For example, 480 with step
			// 50 toward 500 lands exactly on 500.
			float step = Time.deltaTime * Mathf.Max(countSpeed, minSpeed);
			if (CurrentValue < targetValue)
			{
				CurrentValue = Mathf.Min(CurrentValue + step, targetValue);
			}
			else if (targetValue < CurrentValue)
			{
				CurrentValue = Mathf.Max(CurrentValue - step, targetValue);
			}
		}

		// The label shows the floor, so 12.7 displays as 12.
		int currentValueInt = Mathf.FloorToInt(CurrentValue);

		const float minScale = 1;

		if (Mathf.Abs(CurrentValue - oldCurrValue) > Mathf.Epsilon)
		{
			SetValue(currentValueInt);

			// One random number drives both axes, which keeps the scale uniform. The scale ranges
			// from 1 to 1 + ScalePercent, so up to 1.5 by default.
			float rand = Random.value;

			if (scaleObj != null)
			{
				scaleObj.transform.localScale = new Vector3(minScale + rand * ScalePercent, minScale + rand * ScalePercent, 1);
			}
			if (scaleIcon != null && scaleIcon.activeInHierarchy)
			{
				scaleIcon.transform.localScale = new Vector3(minScale + rand * ScalePercent, minScale + rand * ScalePercent, 1);
			}
		}

		if (Mathf.Abs(CurrentValue - targetValue) < Mathf.Epsilon)
		{
			if (scaleObj != null)
			{
				scaleObj.transform.localScale = Vector3.one * minScale;
			}
			if (scaleIcon != null && scaleIcon.activeInHierarchy)
			{
				scaleIcon.transform.localScale = Vector3.one * minScale;
			}
		}


		// All four conditions must hold. startedCounting is cleared, so the hide happens once per
		// counting run.
		if (Done && startedCounting && isFadeInOut && Time.time > fadeOutTime)
		{
			startedCounting = false;
			Hide();
		}
	}

	[SerializeField]
	private IntLabel label;

	/// <summary>
	/// Logs an error and skips the update when no label is assigned.
	/// </summary>
	private void SetValue(int currentValueInt)
	{
		if (label == null)
		{
			Log.ErrorNullRef("GUI", "label", this);
			return;
		}
		label.Value = currentValueInt;
		label.UpdateLayout();
	}

	public bool IsActive
	{
		get { return gameObject.activeSelf; }
	}


	/// <summary>
	/// Toggles only the fadeObjects. IsActive reports this object's own activeSelf, which this
	/// method does not change.
	/// </summary>
	public void SetActive(bool isActive)
	{
		for (int i = 0; i < fadeObjects.Length; ++i)
		{
			GameObject fadeObj = fadeObjects[i];
			fadeObj.SetActive(isActive);
		}
	}
}
