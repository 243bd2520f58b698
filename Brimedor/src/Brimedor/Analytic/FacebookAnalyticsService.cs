/*
 * Static analytics facade that sends app events with zero to six named parameters, and purchases,
 * to the Facebook SDK. Each public LogEvent overload builds a new dictionary from its name/value
 * pairs and passes it to the private overload. That overload sends only when FB.IsInitialized is
 * true. Exceptions the SDK raises inside the try blocks are caught and logged under the "Facebook"
 * tag instead of reaching the caller.
 */
using System;
using System.Collections.Generic;
using Facebook.Unity;
using JetBrains.Annotations;
using UnityEngine;

namespace Brimedor.Analytic
{
    public class FacebookAnalyticsService : ServiceSingleton<FacebookAnalyticsService>
    {
        /// <summary>
        /// Reused for every parameterless event, so those calls allocate no dictionary.
        /// </summary>
        private static readonly Dictionary<string, object> Empty = new Dictionary<string, object>();

        protected override void InitializeService()
        {
        }

        public static void UpdateUser(string id, int age, string gender)
        {
        }

        private static void SetUserId(string id)
        {
        }

        public static void SetGender(string gender)
        {
        }

        public static void SetAge(int age)
        {
        }

        public static void LogEvent(string eventName)
        {
            LogEvent(eventName, Empty);
        }

        public static void LogEvent(string eventName, string p0, object v0)
        {
            // The collection initializer throws on a null or duplicate parameter name. It runs
            // before the private overload's try block, so that exception does reach the caller.
            LogEvent(eventName, new Dictionary<string, object> {{p0, v0}});
        }

        public static void LogEvent(string eventName, string p0, object v0, string p1, object v1)
        {
            LogEvent(eventName, new Dictionary<string, object> {{p0, v0}, {p1, v1}});
        }

        public static void LogEvent(string eventName, string p0, object v0, string p1, object v1, string p2, object v2)
        {
            LogEvent(eventName, new Dictionary<string, object> {{p0, v0}, {p1, v1}, {p2, v2}});
        }

        public static void LogEvent(
            string eventName,
            string p0, object v0,
            string p1, object v1,
            string p2, object v2,
            string p3, object v3)
        {
            LogEvent(eventName, new Dictionary<string, object> {{p0, v0}, {p1, v1}, {p2, v2}, {p3, v3}});
        }

        public static void LogEvent(
            string eventName,
            string p0, object v0,
            string p1, object v1,
            string p2, object v2,
            string p3, object v3,
            string p4, object v4)
        {
            LogEvent(eventName, new Dictionary<string, object> {{p0, v0}, {p1, v1}, {p2, v2}, {p3, v3}, {p4, v4}});
        }

        public static void LogEvent(
            string eventName,
            string p0, object v0,
            string p1, object v1,
            string p2, object v2,
            string p3, object v3,
            string p4, object v4,
            string p5, object v5)
        {
            LogEvent(eventName, new Dictionary<string, object> {{p0, v0}, {p1, v1}, {p2, v2}, {p3, v3}, {p4, v4}, {p5, v5}});
        }

        private static void LogEvent(string eventName, Dictionary<string, object> parameters)
        {
            try
            {
                // Events logged before the SDK reports itself initialized are dropped, not queued
                // or retried.
                if (FB.IsInitialized)
                {
                    // The value-to-sum argument is passed as null, so each event carries only its
                    // name and parameters.
                    FB.LogAppEvent(eventName, null, parameters);
                }
            }
            catch (Exception ex)
            {
                Log.Error("Facebook", ex.Message + " " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Unlike LogEvent, this sends without checking FB.IsInitialized and relies on the catch
        /// below. The store product id travels as the ContentID parameter.
        /// </summary>
        public static void LogTransaction(string storeSpecificId, float localizedPrice, string isoCurrencyCode)
        {
            try
            {
                FB.LogPurchase(localizedPrice, isoCurrencyCode, new Dictionary<string, object>
                {
                    {"ContentID", storeSpecificId},
                });
            }
            catch (Exception ex)
            {
                Log.Error("Facebook", ex.Message + " " + ex.StackTrace);
            }
        }
    }
}
