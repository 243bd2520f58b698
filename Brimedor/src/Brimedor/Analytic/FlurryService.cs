/*
 * Wraps the Prime31 Flurry plugin as a Unity service. It starts a session when initialized and
 * whenever the app resumes or regains focus, and ends the session on pause, focus loss and
 * shutdown. The key comes from the Google Play ApiKey field, and a session start is skipped with a
 * logged error when that key is missing. Static LogEvent overloads turn zero to six string pairs
 * into a dictionary for the plugin, and LogTransaction reuses them for a Revenue event. Plugin
 * calls sit in try blocks, so plugin exceptions are logged, not thrown.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;

namespace Brimedor.Analytic
{
    public class FlurryService : ServiceSingleton<FlurryService>
    {
        #pragma warning disable 649

        [SerializeField]
        private ApiKey iosApiKey;

        [SerializeField]
        private ApiKey googlePlayApiKey;

        #pragma warning restore 649

        protected override void InitializeService()
        {
            StartSession();
        }

        /// <summary>
        /// Always the Google Play key. It is null if the field was never assigned in the inspector,
        /// which StartSession checks for.
        /// </summary>
        private ApiKey ApiKey
        {
            get
            {
                return googlePlayApiKey;
            }
        }

        [UsedImplicitly]
        void OnApplicationPause(bool paused)
        {
            SetSessionEnabled(!paused);
        }

        [UsedImplicitly]
        void OnApplicationFocus(bool focused)
        {
            SetSessionEnabled(focused);
        }

        void SetSessionEnabled(bool sessionEnabled)
        {
            if (sessionEnabled)
            {
                StartSession();
            }
            else
            {
                EndSession();
            }
        }

        public static void LogTransaction(string storeSpecificId, decimal localizedPrice, string isoCurrencyCode)
        {
            // decimal.ToString() uses the current culture, so 4.99 can be sent as "4,99" on a
            // device whose decimal separator is a comma.
            LogEvent("Revenue", "id", storeSpecificId, "price", localizedPrice.ToString(), "currency", isoCurrencyCode);
        }

        public static void LogEvent(string eventName)
        {
            try
            {
                // Parameterless events use the plugin overload that takes a flag, passed as false,
                // instead of an empty dictionary.
                Prime31.FlurryAnalytics.logEvent(eventName, false);
            }
            catch (Exception ex)
            {
                Log.Error("Flurry", "Failed log event: " + ex);
            }
        }

        public static void LogEvent(string eventName, string p0, string value0)
        {
            // A null or duplicate parameter name throws from the collection initializer. This
            // happens outside the try in the private overload, so the caller sees the exception.
            LogEvent(eventName, new Dictionary<string, string> {{p0, value0}});
        }

        public static void LogEvent(string eventName, string p0, string value0, string p1, string v1)
        {
            LogEvent(eventName, new Dictionary<string, string> {{p0, value0}, {p1, v1}});
        }

        public static void LogEvent(string eventName, string p0, string value0, string p1, string v1, string p2, string v2)
        {
            LogEvent(eventName, new Dictionary<string, string> {{p0, value0}, {p1, v1}, {p2, v2}});
        }

        public static void LogEvent(string eventName, string p0, string value0, string p1, string v1, string p2, string v2, string p3, string v3)
        {
            LogEvent(eventName, new Dictionary<string, string> {{p0, value0}, {p1, v1}, {p2, v2}, {p3, v3}});
        }

        public static void LogEvent(string eventName, string p0, string value0, string p1, string v1, string p2, string v2, string p3, string v3, string p4, string v4)
        {
            LogEvent(eventName, new Dictionary<string, string> {{p0, value0}, {p1, v1}, {p2, v2}, {p3, v3}, {p4, v4}});
        }

        public static void LogEvent(string eventName, string p0, string value0, string p1, string v1, string p2, string v2, string p3, string v3, string p4, string v4, string p5, string v5)
        {
            LogEvent(eventName, new Dictionary<string, string> {{p0, value0}, {p1, v1}, {p2, v2}, {p3, v3}, {p4, v4}, {p5, v5}});
        }

        private static void LogEvent(string eventName, Dictionary<string, string> parameters)
        {
            try
            {
                Prime31.FlurryAnalytics.logEvent(eventName, parameters);
            }
            catch (Exception ex)
            {
                Log.Error("Flurry", "Failed to log event: " + ex);
            }
        }

        private void StartSession()
        {
            // A missing field or an empty live key logs an error and returns without throwing, so
            // no session starts. Later focus and resume events repeat the same check.
            if (ApiKey == null || string.IsNullOrEmpty(ApiKey.GetKey()))
            {
                Log.Error("Analytics", "Flurry API key missing.", this);
                return;
            }

            try
            {
                Prime31.FlurryAnalytics.startSession(ApiKey.GetKey(), false);
            }
            catch (Exception ex)
            {
                Log.Error("Flurry", "Failed to start session: " + ex);
            }

        }

        private static void SetUserId(string userId)
        {
            try
            {
                Prime31.FlurryAnalytics.setUserID(userId);
            }
            catch (Exception ex)
            {
                Log.Error("Flurry", "Failed to set user id: " + ex);
            }
        }

        public static void UpdateUser(string id, int age, string gender)
        {
            // A null or empty id leaves in place the id already sent to Flurry.
            if (!string.IsNullOrEmpty(id))
            {
                SetUserId(id);
            }

            // Only ages 13 to 100 inclusive are sent, and the age > 0 test is already implied by
            // age >= 13. Example: 0 and 12 are skipped, 13 and 100 are sent, and 101 is skipped.
            if (age > 0 && (age >= 13 && age <= 100))
            {
                SetAge(age);
            }

            if (!string.IsNullOrEmpty(gender))
            {
                SetGender(gender);
            }
        }

        public static void SetAge(int age)
        {
            try
            {
                Prime31.FlurryAnalytics.setAge(age);
            }
            catch (Exception ex)
            {
                Log.Error("Flurry", "Failed to set age: " + ex);
            }
        }

        public static void SetGender(string gender)
        {
            try
            {
                Prime31.FlurryAnalytics.setGender(ToFlurryAndroidGender(gender));
            }
            catch (Exception ex)
            {
                Log.Error("Flurry", "Failed to set gender: " + ex);
            }
        }

        /// <summary>
        /// Any string other than "Female" and "Male", including null, maps to
        /// DECLINED_TO_STATE.
        /// </summary>
        private static Prime31.FlurryGender ToFlurryAndroidGender(string gender)
        {
            switch (gender)
            {
                case "Female":
                    return Prime31.FlurryGender.FEMALE;
                case "Male":
                    return Prime31.FlurryGender.MALE;
                default:
                    return Prime31.FlurryGender.DECLINED_TO_STATE;
            }
        }

        protected override void Shutdown()
        {
            // Shutdown ends the session through the same guarded call used on pause and focus
            // loss.
            EndSession();
        }

        private static void EndSession()
        {
            try
            {
                Prime31.FlurryAnalytics.onEndSession();
            }
            catch (Exception ex)
            {
                Log.Error("Flurry", "Failed to end session: " + ex);
            }
        }
    }
}
