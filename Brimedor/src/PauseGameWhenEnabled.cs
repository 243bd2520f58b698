/*
 * Adds one to the game's pause count while this object is enabled and removes it on disable, so
 * several such objects stack their pauses.
 */
using JetBrains.Annotations;
using UnityEngine;

public class PauseGameWhenEnabled : MonoBehaviour
{
    [UsedImplicitly]
    private void OnEnable()
    {
        if (PausableSingleton<Brimedor.Pause>.HasInstance())
        {
            PausableSingleton<Brimedor.Pause>.Instance.PauseCount++;
        }
    }

    [UsedImplicitly]
    private void OnDisable()
    {
        if (PausableSingleton<Brimedor.Pause>.HasInstance())
        {
            PausableSingleton<Brimedor.Pause>.Instance.PauseCount--;
        }
    }
}
