/*
 * One storage tier of a building: a group of objects tied to a fill Percentage and switched on or
 * off together by SetActive.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Brimedor.Village {
	[Serializable]
	public class BuildingResourceAmount {
		[SerializeField]        private List<GameObject> objects;
		[SerializeField]        private float percentage;

		public List<GameObject> Objects {
			get { return objects; }
		}

		public float Percentage {
			get { return percentage; }
		}

		public void SetActive(bool active) {
			for (int i = 0; i < Objects.Count; i++) {
				GameObject go = Objects[i];
				// Null entries are logged with their index and the tier percentage, then skipped.
				if (go != null) {
					go.SetActive(active);
				} else {
					Log.ErrorNullRef("GUI", "Missing object " + i + " in array (percentage: " + percentage + ")");
				}
			}
		}
	}
}
