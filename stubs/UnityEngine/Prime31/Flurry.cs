// Stands in for Prime31's Flurry analytics plugin. Nothing is sent: each call is recorded in
// FlurryAnalytics.Recorded and logged.
using System.Collections.Generic;
using System.Linq;

namespace Prime31
{
    public enum FlurryGender
    {
        MALE,
        FEMALE,
        DECLINED_TO_STATE
    }

    public static class FlurryAnalytics
    {
        /// <summary>
        /// One line per call, in order.
        /// </summary>
        public static readonly List<string> Recorded = new List<string>();

        /// <summary>
        /// The API key and crash-reporting flag are ignored and only the call's name is recorded;
        /// Flurry's plugin starts a session for that key.
        /// </summary>
        public static void startSession(string apiKey, bool enableCrashReporting)
        {
            Record("startSession");
        }

        public static void onEndSession()
        {
            Record("onEndSession");
        }

        public static void logEvent(string eventName, bool isTimed)
        {
            Record("logEvent " + eventName + (isTimed ? " (timed)" : string.Empty));
        }

        public static void logEvent(string eventName, Dictionary<string, string> parameters)
        {
            Record("logEvent " + eventName + " {" + string.Join(", ", parameters.Select(pair => pair.Key + "=" + pair.Value)) + "}");
        }

        public static void setUserID(string userId)
        {
            Record("setUserID " + userId);
        }

        public static void setAge(int age)
        {
            Record("setAge " + age);
        }

        public static void setGender(FlurryGender gender)
        {
            Record("setGender " + gender);
        }

        static void Record(string call)
        {
            Recorded.Add(call);
            UnityEngine.Debug.Log("Flurry: " + call);
        }
    }
}
