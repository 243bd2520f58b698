/*
 * Sends user attributes and custom events to Unity Analytics through static calls, so callers
 * never touch the singleton instance. UpdateUser sets only the attributes that are present. The
 * public LogEvent overloads pack zero to six name-value pairs into a dictionary and pass it to the
 * single private LogEvent, which calls Analytics.CustomEvent. LogTransaction is a fixed
 * three-parameter event built on those overloads.
 */
using System;
using System.Collections.Generic;

using UnityEngine.Analytics;

namespace Brimedor.Analytic
{
    public class UnityAnalyticsService : ServiceSingleton<UnityAnalyticsService>
    {
        protected override void InitializeService()
        {
        }

        /// <summary>
        /// Each attribute is optional: an empty id or gender, or an age of zero or less, leaves
        /// that attribute untouched instead of overwriting it.
        /// </summary>
        public static void UpdateUser(string id, int age, string gender)
        {
            if (!string.IsNullOrEmpty(id))
            {
                SetUserId(id);
            }

            if (age > 0)
            {
                SetAge(age);
            }

            if (!string.IsNullOrEmpty(gender))
            {
                SetGender(gender);
            }
        }

        /// <summary>
        /// Checks the id again, and for an empty id logs a warning against the singleton instead of
        /// sending it.
        /// </summary>
        static void SetUserId(string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                Log.WarnNullRef("Analytics", "id", Instance);
                return;
            }

            AnalyticsResult result = Analytics.SetUserId(id);
        }

        public static void SetGender(string gender)
        {
            Gender g = Gender.Unknown;
            if (!string.IsNullOrEmpty(gender))
            {
                // Only the exact, case-sensitive string "Female" maps to Female; any other
                // non-empty text, "female" included, becomes Male.
                g = gender == "Female" ? Gender.Female : Gender.Male;
            }

            AnalyticsResult result = Analytics.SetUserGender(g);
        }

        public static void SetAge(int age)
        {
            // Turns age into a birth year by stepping back from today: if today is in year Y, age
            // 30 sends Y minus 30. There is no range check here, so an age of zero or less sends
            // this year or a later one.
            AnalyticsResult result = Analytics.SetUserBirthYear(DateTime.Today.AddYears(-age).Year);
        }

        public static void LogEvent(string eventName)
        {
            LogEvent(eventName, Empty);
        }
        
        /// <summary>
        /// The dictionary initialisers use Add, so passing the same parameter name twice, or a null
        /// name, throws before anything is sent.
        /// </summary>
        public static void LogEvent(string eventName, string p0, object v0)
        {
            LogEvent(eventName, new Dictionary<string, object> { { p0, v0 } });
        }

        public static void LogEvent(string eventName, string p0, object v0, string p1, object v1)
        {
            LogEvent(eventName, new Dictionary<string, object> { { p0, v0 }, { p1, v1 } });
        }

        public static void LogEvent(string eventName, string p0, object v0, string p1, object v1, string p2, object v2)
        {
            LogEvent(eventName, new Dictionary<string, object> { { p0, v0 }, { p1, v1 }, { p2, v2 } });
        }

        public static void LogEvent(string eventName, string p0, object v0, string p1, object v1, string p2, object v2, string p3, object v3)
        {
            LogEvent(eventName, new Dictionary<string, object> { { p0, v0 }, { p1, v1 }, { p2, v2 }, { p3, v3 } });
        }

        public static void LogEvent(string eventName, string p0, object v0, string p1, object v1, string p2, object v2, string p3, object v3, string p4, object v4)
        {
            LogEvent(eventName, new Dictionary<string, object> { { p0, v0 }, { p1, v1 }, { p2, v2 }, { p3, v3 }, { p4, v4 } });
        }
        
        public static void LogEvent(string eventName, string p0, object v0, string p1, object v1, string p2, object v2, string p3, object v3, string p4, object v4, string p5, object v5)
        {
            LogEvent(eventName, new Dictionary<string, object> { { p0, v0 }, { p1, v1 }, { p2, v2 }, { p3, v3 }, { p4, v4 }, { p5, v5 } });
        }

        static void LogEvent(string eventName, Dictionary<string, object> parameters)
        {
            AnalyticsResult result = Analytics.CustomEvent(eventName, parameters);
            if (result != AnalyticsResult.Ok)
            {
            }
        }

        public static void LogTransaction(string productId, decimal amount, string currency)
        {
            LogEvent("Transaction", "ProductId", productId, "Amount", amount, "Currency", currency);
        }

        /// <summary>
        /// Shared by every parameterless LogEvent call; nothing here ever fills it, so each such
        /// event goes out with no parameters.
        /// </summary>
        static readonly Dictionary<string, object> Empty = new Dictionary<string, object>();
    }
}
