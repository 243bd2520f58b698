/*
 * Sets its own game object active when Awake runs.
 */
using JetBrains.Annotations;
using UnityEngine;

public class EnabledOnLive : MonoBehaviour {
    [UsedImplicitly]
    private void Awake() {
        gameObject.SetActive(true);
    }
}
