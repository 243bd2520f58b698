using UnityEngine;

/// <summary>
/// Yield instruction that waits until the save game is loaded.
/// </summary>
public class WaitForGameProgressToLoad : CustomYieldInstruction
{
    public override bool keepWaiting
    {
        get { return !GameProgress.IsLoaded; }
    }
}
