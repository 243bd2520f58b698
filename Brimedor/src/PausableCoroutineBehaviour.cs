using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// BehaviourExt whose frame time and pausable coroutines stop while it is paused (see
/// PausableCoroutineBehaviourExtension) or while the whole game is paused (PauseAll). Gameplay
/// time runs at GlobalTimeScale times GameplayTimeScale.
/// </summary>
public class PausableCoroutineBehaviour : BehaviourExt
{
    public static bool PauseAll;
    public static float GameplayTimeScale = 1f;
    public static float GlobalTimeScale = 1f;

    internal bool Paused { get; set; }

    /// <summary>
    /// The frame's gameplay time; zero while the game is paused.
    /// </summary>
    internal static float GameplayDeltaTime
    {
        get { return PauseAll ? 0f : Time.deltaTime * GlobalTimeScale * GameplayTimeScale; }
    }

    public float deltaTime
    {
        get { return Paused ? 0f : GameplayDeltaTime; }
    }

    protected bool IsPaused
    {
        get { return Paused || PauseAll; }
    }

    /// <summary>
    /// Runs the routine, and the routines it yields, only on frames where this is not paused.
    /// </summary>
    public Coroutine StartPausableCoroutine(IEnumerator routine)
    {
        return StartCoroutine(RunPausable(routine, () => IsPaused));
    }

    internal static IEnumerator RunPausable(IEnumerator routine, Func<bool> isPaused)
    {
        while (true)
        {
            while (isPaused())
            {
                yield return null;
            }
            if (!routine.MoveNext())
            {
                yield break;
            }
            var nested = routine.Current as IEnumerator;
            yield return nested != null ? RunPausable(nested, isPaused) : routine.Current;
        }
    }

    /// <summary>
    /// Waits for the given seconds of this behaviour's own time, so pauses stretch the wait.
    /// </summary>
    protected IEnumerator WaitForSeconds(float seconds)
    {
        for (float time = 0f; time < seconds; time += deltaTime)
        {
            yield return null;
        }
    }
}
