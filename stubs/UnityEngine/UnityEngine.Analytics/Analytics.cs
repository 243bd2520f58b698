// Stands in for Unity Analytics (UnityEngine.Analytics). Nothing is sent: each call is recorded in
// Analytics.Recorded and logged.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult
    {
        Ok
    }

    public enum Gender
    {
        Male,
        Female,
        Unknown
    }

    public static class Analytics
    {
        /// <summary>
        /// One line per call, in order.
        /// </summary>
        public static readonly List<string> Recorded = new List<string>();

        public static AnalyticsResult SetUserId(string userId)
        {
            return Record("SetUserId " + userId);
        }

        public static AnalyticsResult SetUserGender(Gender gender)
        {
            return Record("SetUserGender " + gender);
        }

        public static AnalyticsResult SetUserBirthYear(int birthYear)
        {
            return Record("SetUserBirthYear " + birthYear);
        }

        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            return Record("CustomEvent " + customEventName + " {" + string.Join(", ", eventData.Select(pair => pair.Key + "=" + pair.Value)) + "}");
        }

        /// <summary>
        /// Every call returns Ok here, and the enum holds only Ok; Unity Analytics can also return
        /// results such as NotInitialized or SizeLimitReached.
        /// </summary>
        static AnalyticsResult Record(string call)
        {
            Recorded.Add(call);
            Debug.Log("Analytics: " + call);
            return AnalyticsResult.Ok;
        }
    }
}
