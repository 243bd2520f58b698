/*
 * Heal bar variant that redraws its slider on every pausable update and does nothing until a stage
 * exists.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class HealProgressbarState : ProgressbarState
{
	[SerializeField]
	private Slider slider;

	public override void PausableUpdate()
	{
	    UpdateLayout();
	}

	protected override void UpdateLayout()
	{
	    if (!Stage.HasInstance())
	        return;

	    var maxHp = 0;
        var currentHp = 0;

	    // A non-positive maximum shows a full bar and avoids dividing by zero.
	    if (maxHp <= 0)
	    {
	        slider.value = 1;
	        return;
	    }

		slider.value = (float)currentHp / maxHp;
	}
}
