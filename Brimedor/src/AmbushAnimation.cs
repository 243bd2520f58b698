/*
 * Drives a unit's ambush look. On Start it finds the UnitSettings in its children and shows the
 * EyesOff clip. StartAmbushAnimation runs a pausable coroutine that later plays Idle for Duration
 * seconds and then returns to EyesOff.
 */
using UnityEngine;
using System.Collections;

public class AmbushAnimation : PausableCoroutineBehaviour
{
    public const float Duration = 5f;
	
    public AnimationClip Idle;
    public AnimationClip EyesOff;
	
    [System.NonSerialized]
    UnitSettings settings;
    public UnitSettings Settings
    {
        get { return settings; }
        set {settings = value; }
    }
	
    void Start()
    {
        Settings = GetComponentInChildren<UnitSettings>();
        Settings.PlayAnimation(EyesOff, 0f);
    }

    void StartAmbushAnimation(float delay)
    {
        StartPausableCoroutine(DoAmbushAnimation(delay));
    }
	
    IEnumerator DoAmbushAnimation(float delay)
    {
        // The delay is treated as the moment the Idle window ends, so Duration is subtracted
        // first. For example, a delay of 8 waits 3 seconds, while a delay of 5 or less starts Idle
        // at once.
        delay -= Duration;
        if (delay > Mathf.Epsilon)
        {
            yield return WaitForSeconds(delay);
        }
        if (Settings != null)
        {
            Settings.PlayAnimation(Idle, 0f);
			
            yield return WaitForSeconds(Duration);
			
            Settings.PlayAnimation(EyesOff, 0f);
        }
    }
}
