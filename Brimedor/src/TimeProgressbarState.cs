/*
 * Timer bar variant that rewrites its label as a whole-second time span on every pausable update.
 */
using System;
using UnityEngine;

[Serializable]
public class TimeProgressbarState: ProgressbarState
{
    [SerializeField]
    private TimeSpanLabel timerLabel;

    public override void PausableUpdate()
	{
	    UpdateLayout();
	}

	protected override void UpdateLayout()
	{

	    var seconds = 0;

	    timerLabel.Value = new TimeSpan(0, 0, Mathf.RoundToInt(seconds));
	}
}
