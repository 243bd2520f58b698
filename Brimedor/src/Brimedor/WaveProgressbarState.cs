/*
 * Wave bar variant. Each update copies the stage's wave progress into the slider. Each activation
 * rebuilds the milestone markers from the generated level, first handing the previous markers back
 * to the pool.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Brimedor
{

	[Serializable]
	public class WaveProgressbarState : ProgressbarState
	{
		[SerializeField]
		private GameObject background;
		[SerializeField]
		private Slider slider;
		[SerializeField]
		private RectTransform mileStoneParent;
		[SerializeField]
		private GameObject milestonePrefab;

		private List<GameObject> mileStones = new List<GameObject>(10);

		public override void PausableUpdate()
		{
			if (slider != null)
			{
				slider.value = Stage.Instance.WaveProgressPercent;
			}
		}

		protected override void UpdateLayout()
		{
			// Runs before the loop so markers from an earlier layout go back to the pool rather
			// than staying beside the new ones.
			PoolService.PutAndClear(milestonePrefab, mileStones);
			float totalDuration = Stage.Instance.GeneratedLevel.TotalDuration;
			var milestones = Stage.Instance.GeneratedLevel.Milestones;
			for (int i = 0; i < milestones.Count; ++i)
			{
				float milestone = milestones[i];
				// Milestones are inverted along the bar: with a total of 100 and a milestone of
				// 25, percent is 0.75. A milestone of 0 gives 1 and is skipped by the check below.
				float percent = 1 - (milestone / totalDuration);
				if (percent < 1.0f)
				{
					GameObject instance = PoolService.Get(milestonePrefab, mileStoneParent, Vector3.zero, Quaternion.identity, Vector3.one);
					RectTransform milestoneRect = instance.transform as RectTransform;
					// Equal min and max anchors pin the marker at that fraction of the parent's
					// width, spanning its full height.
					milestoneRect.anchorMin = new Vector2(percent, 0);
					milestoneRect.anchorMax = new Vector2(percent, 1);
					milestoneRect.anchoredPosition = Vector3.zero;
					mileStones.Add(instance);
				}
			}
		}
	}
}
