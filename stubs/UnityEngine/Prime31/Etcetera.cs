// Stands in for Prime31's Etcetera plugin for Android (local notifications, native alerts, the
// e-mail composer). Notifications are not shown: each schedule and cancel is recorded in
// EtceteraAndroid.Recorded and logged. No notification or alert button ever comes back, and there
// is no e-mail composer.
using System;
using System.Collections.Generic;

namespace Prime31
{
    public class AndroidNotificationConfiguration
    {
        readonly long secondsFromNow;
        readonly string title;
        readonly string subtitle;
        readonly string tickerText;

        public AndroidNotificationConfiguration(long secondsFromNow, string title, string subtitle, string tickerText)
        {
            this.secondsFromNow = secondsFromNow;
            this.title = title;
            this.subtitle = subtitle;
            this.tickerText = tickerText;
        }

        public string extraData { get; set; }

        public override string ToString()
        {
            return "in " + secondsFromNow + "s: " + title + " / " + subtitle + " / " + tickerText + " " + extraData;
        }
    }

    public static class EtceteraAndroidManager
    {
        public static event Action<string> notificationReceivedEvent;
        public static event Action<string> alertButtonClickedEvent;
    }

    public static class EtceteraAndroid
    {
        /// <summary>
        /// One line per call, in order.
        /// </summary>
        public static readonly List<string> Recorded = new List<string>();

        static int lastRequestCode;

        /// <summary>
        /// Returns the request code that cancels it: 1, 2, 3...
        /// </summary>
        public static int scheduleNotification(AndroidNotificationConfiguration configuration)
        {
            lastRequestCode++;
            Record("scheduleNotification " + lastRequestCode + " " + configuration);
            return lastRequestCode;
        }

        public static void cancelNotification(int requestCode)
        {
            Record("cancelNotification " + requestCode);
        }

        public static void cancelAllNotifications()
        {
            Record("cancelAllNotifications");
        }

        /// <summary>
        /// The app was never opened from a notification, so there is nothing to report.
        /// </summary>
        public static void checkForNotifications()
        {
        }

        public static void showEmailComposer(string toAddress, string subject, string text, bool isHtml)
        {
            UnityEngine.Debug.Log("EtceteraAndroid: no e-mail composer here; \"" + subject + "\" not sent.");
        }

        static void Record(string call)
        {
            Recorded.Add(call);
            UnityEngine.Debug.Log("EtceteraAndroid: " + call);
        }
    }
}
