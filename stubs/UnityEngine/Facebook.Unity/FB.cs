// Stands in for the Facebook SDK (Facebook.Unity). Init calls back at once; nobody is ever signed
// in, so there is no access token, a login reports cancelled and a Graph call reports an error.
// App events and purchases are recorded in FB.Recorded and logged.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Facebook.Unity
{
    public enum HttpMethod
    {
        GET
    }

    public interface IResult
    {
        IDictionary<string, object> ResultDictionary { get; }
    }

    public interface ILoginResult : IResult
    {
    }

    public interface IGraphResult : IResult
    {
    }

    public class AccessToken
    {
        /// <summary>
        /// Always null: nobody is signed in.
        /// </summary>
        public static AccessToken CurrentAccessToken
        {
            get { return null; }
        }

        public string UserId { get; private set; }
    }

    public static class FB
    {
        /// <summary>
        /// One line per app event or purchase, in order.
        /// </summary>
        public static readonly List<string> Recorded = new List<string>();

        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn
        {
            get { return false; }
        }

        public static void Init(Action onInitComplete)
        {
            IsInitialized = true;
            if (onInitComplete != null)
            {
                onInitComplete();
            }
        }

        public static void ActivateApp()
        {
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, Action<ILoginResult> callback)
        {
            UnityEngine.Debug.Log("Facebook: login cancelled; nobody signs in here.");
            if (callback != null)
            {
                callback(new Result("cancelled"));
            }
        }

        public static void LogOut()
        {
        }

        public static void API(string query, HttpMethod method, Action<IGraphResult> callback)
        {
            if (callback != null)
            {
                callback(new Result("not logged in"));
            }
        }

        public static void LogAppEvent(string logEvent, float? valueToSum, Dictionary<string, object> parameters)
        {
            Record("LogAppEvent " + logEvent + " " + valueToSum + " {" + string.Join(", ", parameters.Select(pair => pair.Key + "=" + pair.Value)) + "}");
        }

        public static void LogPurchase(float logPurchase, string currency, Dictionary<string, object> parameters)
        {
            Record("LogPurchase " + logPurchase + " " + currency + " {" + string.Join(", ", parameters.Select(pair => pair.Key + "=" + pair.Value)) + "}");
        }

        static void Record(string call)
        {
            Recorded.Add(call);
            UnityEngine.Debug.Log("Facebook: " + call);
        }

        /// <summary>
        /// A failed answer: its dictionary holds only the error.
        /// </summary>
        class Result : ILoginResult, IGraphResult
        {
            public Result(string error)
            {
                ResultDictionary = new Dictionary<string, object> { { "error", error } };
            }

            public IDictionary<string, object> ResultDictionary { get; private set; }
        }
    }
}
