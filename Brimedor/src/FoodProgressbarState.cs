/*
 * Food bar variant that refreshes a formatted label whenever the collected mojo count changes, and
 * again when the variant is activated; per-frame updates do nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class FoodProgressbarState : ProgressbarState
{
	[SerializeField]
	private ObjectFormatLabel foodLabel;
	[SerializeField]
	private Color firstFoodColor = Color.white;
	[SerializeField]
	private Color secondFoodColor = Color.blue;
	[SerializeField]
	private Color completedColor = Color.green;

	#region Methods

	public override void Start()
	{
		base.Start();
		StageStats.CollectedMojoChanged += OnMojoChanged;
	}

	public override void PausableUpdate()
	{
	}

	private void OnMojoChanged(int collectedMojo)
	{
		// Changes that arrive while the contents are hidden are dropped; activation calls
		// UpdateLayout with the current count, so the label catches up then.
		if (IsContentActive)
		{
			var collectedFood = collectedMojo;
            var maxFood = 0;

			var foodValue = new object[] 
			{ 
				firstFoodColor.ToNGUIHex(), collectedFood,
				secondFoodColor.ToNGUIHex(), maxFood,
			};
			// When the collected count equals the maximum, both color slots switch to the
			// completed color.
			if (collectedFood == maxFood)
			{
				var foodColor = completedColor.ToNGUIHex();
				foodValue[0] = foodColor;
				foodValue[2] = foodColor;
			}

			foodLabel.Value = foodValue;
			foodLabel.UpdateLayout();
		}
	}

	protected override void UpdateLayout()
	{
		this.OnMojoChanged(StageStats.Instance.CollectedMojo);
	}

	#endregion Methods
}
