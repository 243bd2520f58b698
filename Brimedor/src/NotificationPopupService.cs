/*
 * Shows queued notifications as dialog popups while either of two state machines is in a
 * configured state. Both listeners share the showPopups flag. Entering a listed state sets the
 * flag and starts one ShowAllPopupsOfType coroutine for that state's flag, and entering an
 * unlisted state clears it, which ends the coroutine. The coroutine takes notifications from
 * NotificationService one at a time, shows each one, and waits for its dialog to close before
 * taking the next.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Brimedor.StateMachine;
using UnityEngine;
using UnityEngine.Events;
using Object = UnityEngine.Object;

public class NotificationPopupService : ServiceSingleton<NotificationPopupService>
{
    [SerializeField]
    private FSMDesc mainDescriptor;

    [SerializeField]
    private FSMDesc playDescriptor;

    [SerializeField]
    private List<NotificationState> mainFSM;

    [SerializeField]
    private List<NotificationState> playFSM;

    /// <summary>
    /// True while a popup coroutine should keep running; it also stops a second coroutine from
    /// starting while one is active.
    /// </summary>
    private bool showPopups;

    protected override void InitializeService()
    {
        FSMService.AddStateChangedListener(OnMainFSMStateChanged, mainDescriptor);
        FSMService.AddStateChangedListener(OnPlayFSMStateChanged, playDescriptor);
    }

    private void OnPlayFSMStateChanged(FSMDesc fsm, StateDesc toState)
    {
        if (fsm != playDescriptor)
        {
            return;
        }
        // States are matched by name, and the first entry with that name supplies the flag.
        NotificationState popupState = playFSM.FindFirstOrDefault((state) => state.StateName == toState.Name);
        if (popupState != null)
        {
            // Moving between two listed states keeps the running coroutine and its original flag
            // rather than starting a new one.
            if (!showPopups)
            {
                showPopups = true;
                StartCoroutine(ShowAllPopupsOfType(popupState.Flag));
            }
        }
        else
        {
            // Any unlisted state of this machine ends popups, even ones started by the other
            // machine.
            showPopups = false;
        }
    }

    private void OnMainFSMStateChanged(FSMDesc fsm, StateDesc toState)
    {
        if (fsm != mainDescriptor)
        {
            return;
        }
        NotificationState popupState = mainFSM.FindFirstOrDefault((state) => state.StateName == toState.Name);
        if (popupState != null)
        {
            if (!showPopups)
            {
                showPopups = true;
                StartCoroutine(ShowAllPopupsOfType(popupState.Flag));
            }
        }
        else
        {
            showPopups = false;
        }
    }

    private IEnumerator ShowAllPopupsOfType(NotificationFlag flag)
    {
        //Prevent any lost notifications
        NotificationService.CheckForNewNotifications();
        while (showPopups)
        {
            Notification notification = NotificationService.FirstNotification(flag);
            // With no matching notification, it polls again every frame until popups are switched
            // off.
            if (notification == null)
            {
                yield return null;
                continue;
            }
            ShowNotificationPopup(notification);
            // Waits one frame at a time until ClosePopup marks the notification closed or popups
            // are switched off.
            while (!notification.Closed && showPopups)
            {
                yield return null;
            }
        }
    }

    private static void ShowNotificationPopup(Notification notification)
    {
        if (notification == null)
        {
            Log.ErrorNullRef("Notification", "notification", null);
            return;
        }
        // Invite rewards are counted as accepted when their popup is shown, before the player
        // presses OK.
        if (notification.Flags == NotificationFlag.SocialInviteReward)
        {
            GameProgress.InviteRewardsAcceptedCount++;
        }
        switch (notification.Flags)
        {
            case NotificationFlag.AdServiceCoinsReceived:
            case NotificationFlag.SocialInviteReward:
            case NotificationFlag.SocialConnectReward:
            case NotificationFlag.SocialPostReward:
            case NotificationFlag.GuardUnlocked:
                Singleton<PopupService>.Instance.ShowDialogPopupLocalized(GetTitleLoc(notification), GetDescriptionLoc(notification), Polyglot.Localization.Get("OK"), () => ClosePopup(notification));
                break;
            default:
                // Any other flag throws here, before the notification is removed.
                throw new ArgumentOutOfRangeException();
        }
        // The notification is removed as soon as the dialog is shown, so the next
        // FirstNotification call returns a different one while this one's Closed state is still
        // awaited.
        NotificationService.RemoveNotification(notification);
    }

    public static string GetTitleLoc(Notification notification)
    {
        string username = notification.FacebookName;
        // For a SocialInviteReward notification the key is Notification.SocialInviteReward.Title,
        // and placeholder {0} receives FacebookName.
        string localizeKey = "Notification." + notification.Flags + ".Title";
        string localizedValue = Polyglot.Localization.Get(localizeKey);
        string title = string.Format(localizedValue, username);
        return title;
    }

    public static string GetDescriptionLoc(Notification notification)
    {
        string username = notification.FacebookName;
        string localizeKey = "Notification." + notification.Flags + ".Text";
        string localizedValue = Polyglot.Localization.Get(localizeKey);
        // The text may use {0} for FacebookName and {1} for GoldReward.
        string description = string.Format(localizedValue, username, notification.GoldReward);
        return description;
    }

    private static void ClosePopup(Notification notification)
    {
        notification.Close();
        Singleton<PopupService>.Instance.CloseDialogPopup();
    }
}
