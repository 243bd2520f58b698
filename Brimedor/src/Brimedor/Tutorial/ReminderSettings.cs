/*
 * Holds the limits and counters that decide when a reminder tip may appear. CanPlay checks them
 * against the current viking and troll counts. ShowTips resets the timer, counts the popup and
 * keeps its coroutine running for the length of the tip.
 */
using System.Collections;
using UnityEngine;

namespace Brimedor.Tutorial {

	[System.Serializable]
	public class ReminderSettings {
		[Tooltip ("Only show when we dont have enough trolls"), SerializeField]
		int maxTrolls;
		[Tooltip ("How long can we go before placing a troll"), SerializeField]
		float maxTimer = 7f;
		[Tooltip ("How many vikings must be on screen before we show"), SerializeField]
		int minimumVikings = 1;
		[Tooltip ("Only show x amounts of times"), SerializeField]
		int maxPopupCount = 2;

		public float Timer { get; set; }

		public int Counter { get; set; }

		public float MaxTimer {
			get {
				return maxTimer;
			}
			set {
				maxTimer = value;
			}
		}

		public int MinimumVikings {
			get {
				return minimumVikings;
			}
			set {
				minimumVikings = value;
			}
		}

		public int MaxTrolls {
			get {
				return maxTrolls;
			}
			set {
				maxTrolls = value;
			}
		}

		public int MaxPopupCount {
			get {
				return maxPopupCount;
			}
			set {
				maxPopupCount = value;
			}
		}

		public bool CanPlay () {
			int vikingsCount = Stage.Instance.Registry.FindVikings ().Count;
			int trollsCount = Stage.Instance.Registry.FindTrolls ().Count;
			// A zero MaxTrolls or MaxPopupCount removes that limit. With the default MaxPopupCount
			// of 2, a third popup is refused because Counter is already 2.
			bool canPlay = Timer >= MaxTimer &&
			               vikingsCount >= MinimumVikings &&
			               (trollsCount < MaxTrolls || MaxTrolls == 0) &&
			               (Counter < MaxPopupCount || MaxPopupCount == 0);
			return canPlay;
		}

		public IEnumerator ShowTips (float tipsDuration, string key) {
			Timer = 0;
			Counter++;
			Singleton<GameTutorial>.Instance.ShowTips (key);
			float durationEnd = Time.time + tipsDuration;
			// Ends early if the fight stops.
			while (Stage.Instance.Fight && Time.time < durationEnd)
				yield return null;
		}

		/// <summary>
		/// Resets both counters so that every limit starts over.
		/// </summary>
		public void Initialize () {
			Counter = 0;
			Timer = 0;
		}
	}
}
