/*
 * Contract for a local notification client that initializes, cancels all pending notifications,
 * and schedules one with a fire date, texts, an action and a payload.
 */
using System;
using TrollsModel.Push;

public interface ILocalPushClient
{
    void Initialize();
    void CancelAllNotifications();
    void ScheduleNotification(PushMessageRule pushMessageRule, DateTime fireDate, string title, string text, string action, PushData pushData);
}
