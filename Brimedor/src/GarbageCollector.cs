/*
 * Frees memory while the player is idle. After a 120 s real-time startup wait, a per-frame loop
 * resets the idle timer while any key or mouse button is held. After 5 s without input, it
 * collects garbage, unloads unused assets, and waits 300 s before watching again. Pausing the
 * application runs the collection and asset unload at once, and both pausing and resuming reset
 * the idle timer.
 */
using System.Collections;
using JetBrains.Annotations;
using UnityEngine;

public class GarbageCollector : Singleton<GarbageCollector> {
	private const float DelayAfterGarbageCollect = 300f;
	private const float IdleDelay = 5f;
	private const float StartupDelay = 120f;

	private float lastInputTime;

	[UsedImplicitly]
	private void Start() {
		StartCoroutine(GarbageCollectionLoop());
	}

	[UsedImplicitly]
	private void OnApplicationPause(bool paused) {
		if (paused) {
			CollectGarbage();
			Resources.UnloadUnusedAssets();
		}
		ResetTimer();
	}

	private IEnumerator GarbageCollectionLoop() {
		yield return new WaitForSecondsRealtime(StartupDelay);
		
		ResetTimer();

		while (true) {
			if (Input.anyKey) {
				ResetTimer();
			} else if (lastInputTime + IdleDelay < Time.realtimeSinceStartup) {
				yield return FreeMemory();
				ResetTimer();
			}

			yield return null;
		}
	}

	private void ResetTimer() {
		lastInputTime = Time.realtimeSinceStartup;
	}

	private static IEnumerator FreeMemory() {
		CollectGarbage();

		yield return null;

		using (new LogTimed("GC", "Unload unused assets")) {
			yield return WaitForUnloadUnusedAssets();
		}

		yield return new WaitForSecondsRealtime(DelayAfterGarbageCollect);
	}

	private static void CollectGarbage() {
		using (new LogTimed("GC", "Garbage collect")) {
			System.GC.Collect();
		}
	}

	private static IEnumerator WaitForUnloadUnusedAssets() {
		var unload = Resources.UnloadUnusedAssets();
		
		while (!unload.isDone) {
			yield return null;
		}
	}
}
