/*
 * Adds play time to the saved progress data: once rules and progress are ready, it adds the
 * seconds elapsed since the last save every minute and whenever the app loses focus.
 */
using JetBrains.Annotations;
using UnityEngine;
using System;
using System.Collections;
using Brimedor;

public class PlayTimeTracker : Singleton<PlayTimeTracker>
{
    [UsedImplicitly]
    private void Start()
    {
        lastSaveTime = DateTime.UtcNow;
        StartCoroutine(Loop());
    }

    private IEnumerator Loop()
    {
        yield return new WaitForRulesAndProgress();
        while (true)
        {
            yield return new WaitForSeconds(60);
            SaveTotalPlayTime();
        }
        // ReSharper disable once FunctionNeverReturns
    }

    [UsedImplicitly]
    private void OnApplicationFocus(bool focus)
    {
        if (focus)
        {
            // Restarting the clock on regaining focus keeps time spent unfocused out of the total.
            lastSaveTime = DateTime.UtcNow;
        }
        else
        {
            SaveTotalPlayTime();
        }
    }

    private void SaveTotalPlayTime()
    {
        // Returning early leaves lastSaveTime unchanged, so the pending seconds are still counted
        // by a later save.
        if (!WaitForRulesAndProgress.Ready)
            return;

        int playTimeSinceSave = PlayTimeSinceSave;
        GameProgress.Instance.Data.TotalSecondsPlayed += playTimeSinceSave;
        lastSaveTime = DateTime.UtcNow;
    }

    private int PlayTimeSinceSave
    {
        // The elapsed time is rounded to whole seconds, so 59.6 s adds 60.
        get { return Mathf.RoundToInt((float)(DateTime.UtcNow - lastSaveTime).TotalSeconds); }
    }

    public int TotalPlayTime
    {
        get { return GameProgress.Instance.Data.TotalSecondsPlayed + PlayTimeSinceSave; }
    }

    DateTime lastSaveTime;
}
