/*
 * Shows a village building at a given level and fills in its storage visuals. UpdateBuilding
 * activates the level object for that level and walks the gizmo sizes up to it.
 * UpdateResourceStorage hides all resource transforms and shows the highest storage tier reached
 * by a fill percentage.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Brimedor.Village {
	public class Building : BehaviourExt {
		[SerializeField]        private Transform[] resources;
		[SerializeField]        private List<GameObject> levels;
		[SerializeField]        private List<RectTransform> gizmoSizes;
		[SerializeField]        private List<BuildingResourceAmount> storageAmounts;

		public List<GameObject> Levels {
			get { return levels; }
		}

		public List<RectTransform> GizmoSizes {
			get { return gizmoSizes; }
			set { gizmoSizes = value; }
		}

		public RectTransform CurrentGizmoSize { get; private set; }

		public void UpdateBuilding(int level) {
			// Levels above the last index are clamped to it; for example, level 7 with 5 level
			// objects becomes 4.
			if (level > levels.Count - 1) {
				level = Levels.Count - 1;
			}

			for (int i = 0; i < levels.Count; i++) {
				GameObject levelObject = levels[i];
				if (levelObject == null) {
					Log.ErrorNullRef("Building", "BuildingLevel at index: " + i);
					continue;
				}
				levelObject.SetActive(level == i);
			}

			// Gizmos are walked from index 0, each one hiding the previous, until the index equals
			// level. The last one reached stays active as CurrentGizmoSize.
			for (int i = 0; i < GizmoSizes.Count; i++) {
				if (CurrentGizmoSize != null) {
					CurrentGizmoSize.gameObject.SetActive(false);
				}
				CurrentGizmoSize = GizmoSizes[i];
				if (CurrentGizmoSize != null) {
					CurrentGizmoSize.gameObject.SetActive(true);
				} else {
					Log.ErrorNullRef("Building", "GizmoSize at building level " + i);
				}

				if (i == level) {
					break;
				}
			}
		}

		public void UpdateResourceStorage(float percentage) {
			BuildingResourceAmount check = null;
			for (int i = 0; i < resources.Length; i++) {
				Transform resource = resources[i];
				resource.gameObject.SetActive(false);
			}

			// The loop stops at the first tier whose Percentage exceeds the value. With tiers in
			// ascending order, for example 0, 0.5 and 1, a value of 0.7 shows the 0.5 tier.
			for (int i = 0; i < storageAmounts.Count; i++) {
				BuildingResourceAmount storageAmount = storageAmounts[i];
				if (storageAmount.Percentage > percentage) {
					break;
				}
				check = storageAmount;
			}

			if (check != null) {
				check.SetActive(true);
			}
		}

	}
}
