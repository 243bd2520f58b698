// Stand-in for the engine's platform services: Input (no keys, touches or mouse), Cursor,
// GUILayout and GUIUtility (immediate-mode GUI, never drawn; the copy buffer is kept), SystemInfo
// (this machine, with a vibrator), Handheld (vibrating does nothing), Social (answers not signed
// in, on the next frame, unless a test signs a player in), AndroidJavaObject (no Java: defaults)
// and WWW (no asset bundles to download).
using System;
using System.Net;
using System.Runtime.InteropServices;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Escape = 27,
        L = 108
    }

    public static class Input
    {
        public static bool anyKey { get { return false; } }
        public static int touchCount { get { return 0; } }
        public static Vector3 mousePosition { get { return Vector3.zero; } }

        public static float GetAxis(string axisName) { return 0f; }
        public static bool GetKeyDown(KeyCode key) { return false; }
        public static bool GetKeyUp(KeyCode key) { return false; }
        public static bool GetMouseButton(int button) { return false; }
    }

    public enum CursorLockMode
    {
        None = 0,
        Locked = 1,
        Confined = 2
    }

    public enum CursorMode
    {
        Auto = 0,
        ForceSoftware = 1
    }

    public static class Cursor
    {
        public static CursorLockMode lockState { get; set; }
        public static bool visible { get; set; } = true;

        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode)
        {
        }
    }

    public sealed class GUILayoutOption
    {
    }

    public static class GUILayout
    {
        public static void BeginArea(Rect screenRect)
        {
        }

        public static void EndArea()
        {
        }

        public static Vector2 BeginScrollView(Vector2 scrollPosition, bool alwaysShowHorizontal, bool alwaysShowVertical, params GUILayoutOption[] options)
        {
            return scrollPosition;
        }

        public static void EndScrollView()
        {
        }

        public static void BeginVertical(params GUILayoutOption[] options)
        {
        }

        public static void EndVertical()
        {
        }

        public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }

        public static bool Button(string text, params GUILayoutOption[] options) { return false; }

        public static bool Toggle(bool value, string text, params GUILayoutOption[] options) { return value; }
    }

    public static class GUIUtility
    {
        public static string systemCopyBuffer { get; set; } = string.Empty;
    }

    public static class SystemInfo
    {
        public static string deviceModel { get { return Environment.MachineName; } }
        public static string operatingSystem { get { return RuntimeInformation.OSDescription; } }
        public static bool supportsVibration { get { return true; } }
    }

    public static class Handheld
    {
        /// <summary>
        /// A phone would buzz; nothing happens here.
        /// </summary>
        public static void Vibrate()
        {
        }
    }

    public static class Social
    {
        /// <summary>
        /// Nobody, unless a test signs a player in.
        /// </summary>
        public static ILocalUser localUser { get; private set; } = new LocalUser(null, null);

        /// <summary>
        /// Signs a player in, for a test; a null id signs out.
        /// </summary>
        public static void SignIn(string id, string userName)
        {
            localUser = new LocalUser(id, userName);
        }

        private sealed class LocalUser : ILocalUser
        {
            public LocalUser(string id, string userName)
            {
                this.id = id ?? string.Empty;
                this.userName = userName ?? string.Empty;
                authenticated = id != null;
            }

            public string id { get; private set; }
            public string userName { get; private set; }
            public bool authenticated { get; private set; }

            public void Authenticate(Action<bool, string> callback)
            {
                EngineLoop.NextFrame(() => callback(authenticated, authenticated ? null : "Not signed in."));
            }
        }
    }

    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className, params object[] args)
        {
        }

        public T GetStatic<T>(string fieldName) { return default(T); }
    }

    /// <summary>
    /// A download that has failed at once: there is nothing to fetch here.
    /// </summary>
    public sealed class WWW : CustomYieldInstruction
    {
        private WWW(string url)
        {
            error = "Nothing to download from '" + url + "' here.";
        }

        public string error { get; private set; }
        public AssetBundle assetBundle { get { return null; } }
        public override bool keepWaiting { get { return false; } }

        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

        /// <summary>
        /// URL-encodes, spaces as '+'.
        /// </summary>
        public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
    }

    public enum FontStyle
    {
        Normal = 0,
        Bold = 1,
        Italic = 2,
        BoldAndItalic = 3
    }

    public enum TextAnchor
    {
        UpperLeft = 0,
        UpperCenter = 1,
        UpperRight = 2,
        MiddleLeft = 3,
        MiddleCenter = 4,
        MiddleRight = 5,
        LowerLeft = 6,
        LowerCenter = 7,
        LowerRight = 8
    }
}
