/*
 * Holds the click handlers for debug buttons. Each handler forwards to DebugLibrary or to a game
 * service: completing a level, chapter or the campaign, clearing progress, prefs or progress data,
 * killing or damaging enemies, changing gold, and triggering review, ad and local notification
 * prompts. The handlers share no state except nullGameObject, which only Crash reads.
 */
using System;
using Brimedor.Debug;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Debug panel. Add buttons. Lets developers cheat during testing.
/// </summary>
public class DebugPanel : Singleton<DebugPanel>
{
    public GameObject nullGameObject;

    public void CompleteCurrentLevel()
    {
        // The value 100 is handed to DebugLibrary unchanged.
        DebugLibrary.CompleteCurrentLevel(100);
    }

    public void CompleteCampaign()
    {
        DebugLibrary.CompleteCampaign();
    }

    public void CompleteChapter()
    {
        DebugLibrary.CompleteChapter();
    }

    public void OnClearProgress()
    {
        // The same reset that the ResetProgress button performs.
        DebugLibrary.Reset();
    }

    public void AskForReview()
    {
        ReviewService.AskForReview();
    }

    public void Crash()
    {
        // If nullGameObject is left unassigned, calling ToString on it throws a
        // NullReferenceException, and Application.Quit is then not reached.
        Debug.Log(nullGameObject.ToString());
        Application.Quit();
    }

    private void RecurseUntilCrash()
    {
        RecurseUntilCrash();
    }    

    public void DeletePrefs()
    {
        Prime31.P31Prefs.removeAll();
    }

    public void OnUnlockAll()
    {
        // This handler and the other unlock and complete handlers below only log an error under
        // the "Debug" tag and change nothing.
        Log.Error("Debug", "Not implemented.", this);
    }

    public void OnUnlockTrolls()
    {
        Log.Error("Debug", "Not implemented.", this);
    }

    public void OnUnlockSpells()
    {
        Log.Error("Debug", "Not implemented.", this);
    }

    public void OnUnlockSlots()
    {
        Log.Error("Debug", "Not implemented.", this);
    }

    public void OnUnlockLevels()
    {
        Log.Error("Debug", "Not implemented.", this);
    }

    public void OnCompleteLevels()
    {
        Log.Error("Debug", "Not implemented.", this);
    }

    public void OnCompleteNextLevel()
    {
        Log.Error("Debug", "Not implemented.", this);
    }

    public void OnUnlockNextStage()
    {
        Log.Error("Debug", "Not implemented.", this);
    }

    public void NullProgress()
    {
        DebugLibrary.NullProgressData();
    }

    public void OnKillAllVikings()
    {
        Stage.KillAllVikings();
    }

    public void OnInflict50AllVikings()
    {
        DebugLibrary.InflictDamageAllVikings(500);
    }

    public void OnAddGold()
    {
        // The 1000000 goes through the gold value's delta update. OnResetGold instead uses the
        // immediate update with 0.
        GameProgress.Instance.Gold.UpdateValueAndApparentDelta(1000000);
    }

    public void OnResetGold()
    {
        GameProgress.Instance.Gold.UpdateValueAndApparentImmediate(0);
    }

    public void OnResetStageUnlocks()
    {
        Log.Error("Debug", "Not implemented.", this);
    }

    public void AmazonButton()
    {
        Log.Error("Debug", "AmazonButton() not implemented.");
    }

    private void OnFacebookGraphPostCompleted(string error, object obj)
    {
    }

    public void ShowBrandEngageOffers()
    {
        // Both callbacks are null, so nothing in this panel reacts to how the player answers the
        // prompt.
        AdService.Instance.PromptToWatchVideoAd(null, null, "Debug", "Ads.ShowAdPrompt.Title", "Ads.ShowAdPrompt.Description");
    }

    public void ScheduleLocalNotifications()
    {
        LocalPushService.Instance.DebugNotifyNow();
    }

	public void OnEnable()
	{
        if (!GameProgress.HasInstance())
        {
            return;
        }
	}

    private static string GetTimeRemaing(TimeSpan span)
    {
        // Only hours and minutes are printed, so days and seconds are dropped. For example, a span
        // of 1 day 2 h 5 min 30 s gives "Time Remaining: 2 hours, 5 minutes".
        return "Time Remaining: " + span.Hours + " hours, " + span.Minutes + " minutes";
    }

}
