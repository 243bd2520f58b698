/*
 * Sets a static flag on the first SetUser call so later calls return at once. On that first call
 * it reads the client version string when a ClientVersion singleton exists, and keeps the given id
 * only when that string is non-empty.
 */
using UnityEngine;
using UnityEngine.Analytics;
using Brimedor;

namespace Brimedor
{
	public class UnityCrashService : ServiceSingleton<UnityCrashService>
	{
        static bool initialized;

        [SerializeField]
        string unityAppId = "YOUR_UNITY_APP_ID";

        public static void SetUser(string id)
	    {
            if (initialized) return;

            var c = Singleton<ClientVersion>.HasInstance() ? ClientVersion.CurrentString : null;
            var userId = !string.IsNullOrEmpty(c) ? id : string.Empty;
            initialized = true;
        }
    }
}
