// Stand-in for UnityEngine.Application and its enums: a player (not the editor) that is playing.
// dataPath is the folder holding the Resources folder, persistentDataPath and version come from
// EngineLoop's settings, Quit asks the loop to stop, OpenURL only logs.
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        LinuxEditor = 16,
        WebGLPlayer = 17
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaLocalAreaNetwork = 2
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        internal static bool HasLogListeners { get { return logMessageReceived != null; } }

        internal static void ClearLogListeners() { logMessageReceived = null; }

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            LogCallback handler = logMessageReceived;
            if (handler != null)
            {
                handler(condition, stackTrace, type);
            }
        }

        /// <summary>
        /// Fixed to true, as isEditor is fixed to false; in Unity, isPlaying is false in the editor
        /// outside Play mode.
        /// </summary>
        public static bool isPlaying { get { return true; } }
        public static bool isEditor { get { return false; } }
        public static string version { get { return EngineLoop.Version; } }
        public static bool runInBackground { get; set; }
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>
        /// Always local-area here, whatever the network; Unity reports the device's actual
        /// connection state.
        /// </summary>
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

        public static string dataPath
        {
            get { return Path.GetDirectoryName(Path.GetFullPath(EngineLoop.ResourcesPath).TrimEnd(Path.DirectorySeparatorChar, '/')); }
        }

        public static string persistentDataPath { get { return EngineLoop.PersistentDataPath; } }

        /// <summary>
        /// Gives only a Windows, macOS or Linux player value, never the editor, mobile or WebGL
        /// values Unity can give.
        /// </summary>
        public static RuntimePlatform platform
        {
            get
            {
                if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
                {
                    return RuntimePlatform.WindowsPlayer;
                }
                return RuntimeInformation.IsOSPlatform(OSPlatform.OSX) ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
            }
        }

        public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            EngineLoop.QuitRequested = true;
        }

        /// <summary>
        /// Loads the scene with that build index, replacing the loaded ones.
        /// </summary>
        public static void LoadLevel(int index) { UnityEngine.SceneManagement.SceneManager.LoadScene(index); }
    }
}
