/*
 * Deactivates its own game object as soon as Awake runs.
 */
using JetBrains.Annotations;
using UnityEngine;

public class DisabledOnLive : MonoBehaviour {
    [UsedImplicitly]
    private void Awake() {
        gameObject.SetActive(false);
    }
}
