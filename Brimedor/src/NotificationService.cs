/*
 * Keeps pending notifications in one static list, shared by every caller, in the order they were
 * added. Popups read from the front by flag and remove each one once it is shown.
 */
using System.Collections.Generic;
using TrollsModel;
using UnityEngine;

public class NotificationService : ServiceSingleton<NotificationService>
{
    private static readonly List<Notification> Notifications = new List<Notification>();
    protected override void InitializeService()
    {

    }

    public static void CheckForNewNotifications()
    {
    }

    public static Notification FirstNotification(NotificationFlag flag)
    {
        for (int i = 0; i < Notifications.Count; i++)
        {
            var notification = Notifications[i];
            // Returns the earliest added notification with any bit of the flag set, or null when
            // none matches.
            if (notification.IsAnyFlag(flag))
            {
                return notification;
            }
        }
        return null;
    }

    public static void RemoveNotification(Notification notification)
    {
        Notification data = null;
        for (int i = 0; i < Notifications.Count; i++)
        {
            Notification n = Notifications[i];
            // Matched by reference; a notification that is not in the list is logged as an error
            // and nothing is removed.
            if (n != notification)
            {
                continue;
            }
            data = n;
            break;
        }
        if (data == null)
        {
            Log.ErrorNullRef("Notification", "node", null);
            return;
        }
        Notifications.Remove(data);
    }

    private static void AddNotification(Notification notification)
    {
        Notifications.Add(notification);
    }
}
