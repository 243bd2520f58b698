using System.Collections;
using UnityEngine;

/// <summary>
/// Singleton whose per-frame work, PausableUpdate, and pausable coroutines stop while the game is
/// paused (PausableCoroutineBehaviour.PauseAll). OnPaused runs on the first frame of each pause.
/// </summary>
public class PausableSingleton<T> : Singleton<T> where T : class
{
    private bool wasPaused;

    public float deltaTime
    {
        get { return PausableCoroutineBehaviour.GameplayDeltaTime; }
    }

    /// <summary>
    /// The frame's time without the gameplay speed; zero while the game is paused.
    /// </summary>
    public float DeltaRealTime
    {
        get { return PausableCoroutineBehaviour.PauseAll ? 0f : Time.deltaTime; }
    }

    protected virtual void Update()
    {
        if (PausableCoroutineBehaviour.PauseAll)
        {
            if (!wasPaused)
            {
                wasPaused = true;
                OnPaused();
            }
            return;
        }
        wasPaused = false;
        PausableUpdate();
    }

    protected virtual void PausableUpdate()
    {
    }

    protected virtual void OnPaused()
    {
    }

    public Coroutine StartPausableCoroutine(IEnumerator routine)
    {
        return StartCoroutine(PausableCoroutineBehaviour.RunPausable(routine, () => PausableCoroutineBehaviour.PauseAll));
    }
}
