// Stand-in for UnityEngine.Debug and UnityEngine.LogType: messages go to the console (errors and
// exceptions to standard error) and to Application.logMessageReceived.
using System;

namespace UnityEngine
{
    public enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4
    }

    public static class Debug
    {
        /// <summary>
        /// Always true in this stub; in Unity it is false in a non-development player build.
        /// </summary>
        public static bool isDebugBuild { get { return true; } }

        public static void Log(object message) { Write(LogType.Log, message, null); }
        public static void Log(object message, Object context) { Write(LogType.Log, message, context); }
        public static void LogWarning(object message) { Write(LogType.Warning, message, null); }
        public static void LogWarning(object message, Object context) { Write(LogType.Warning, message, context); }
        public static void LogError(object message) { Write(LogType.Error, message, null); }
        public static void LogError(object message, Object context) { Write(LogType.Error, message, context); }
        public static void LogException(Exception exception) { LogException(exception, null); }

        public static void LogException(Exception exception, Object context)
        {
            Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, context, exception.StackTrace ?? string.Empty);
        }

        private static void Write(LogType type, object message, Object context)
        {
            Write(type, message, context, Application.HasLogListeners ? Environment.StackTrace : string.Empty);
        }

        private static void Write(LogType type, object message, Object context, string stackTrace)
        {
            string text = message != null ? message.ToString() : "Null";
            string line = (type == LogType.Log ? string.Empty : type + ": ") + text
                + ((object)context != null && !context.destroyed ? " [" + context.name + "]" : string.Empty);
            if (type == LogType.Error || type == LogType.Exception)
            {
                Console.Error.WriteLine(type == LogType.Exception ? line + Environment.NewLine + stackTrace : line);
            }
            else
            {
                Console.WriteLine(line);
            }
            Application.RaiseLog(text, stackTrace, type);
        }
    }
}
