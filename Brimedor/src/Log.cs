/*
 * Every logging method ends in Write, which finds or creates the Category for the category string,
 * drops messages above that category's level, keeps the message in the capped lastLogs list and
 * passes it to Unity's console at the matching severity. The shared state is static: instance
 * holds LogLevels, and lastLogs and loggedOnce live for the whole process.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's log: messages go to the console under a category, each category showing messages up
/// to its own level (the default level while it is None). LogEverything shows every message. The
/// latest messages shown are kept for the debug log panel.
/// </summary>
public class Log
{
    public enum Level
    {
        /// <summary>
        /// Write compares levels as numbers, so this order matters: a higher value is more verbose,
        /// and None means the category uses DefaultLevel.
        /// </summary>
        None,
        Error,
        Warning,
        Info
    }

    public class LogMessage
    {
        public Level Level;
        public string Text;
    }

    public class Category
    {
        public Level Level;
    }

    /// <summary>
    /// A category left at None shows errors and warnings but hides Info. For example, Info("x")
    /// writes under the empty category, which starts at None and so shows up to Warning; the
    /// message is hidden unless LogEverything is set or that category is set to Info.
    /// </summary>
    private const Level DefaultLevel = Level.Warning;
    private const int MaxLastLogs = 100;

    private static readonly Log instance = new Log();
    /// <summary>
    /// Oldest first, never more than MaxLastLogs entries.
    /// </summary>
    private static readonly List<LogMessage> lastLogs = new List<LogMessage>();
    /// <summary>
    /// Ids are kept for the life of the process, so a reused id never logs again.
    /// </summary>
    private static readonly HashSet<string> loggedOnce = new HashSet<string>();

    public static bool LogEverything;

    public readonly Dictionary<string, Category> LogLevels = new Dictionary<string, Category>();

    public static Log Instance
    {
        get { return instance; }
    }

    public static IEnumerable<LogMessage> LastLogs
    {
        get { return lastLogs; }
    }

    /// <summary>
    /// Setting None sends the category back to DefaultLevel.
    /// </summary>
    public void UpdateCategory(Category category, Level level)
    {
        category.Level = level;
    }

    public static void Error(string category, string message, Object context = null)
    {
        Write(Level.Error, category, message, context);
    }

    public static void Error(string category, ErrorCode code, string message, Object context = null)
    {
        Write(Level.Error, category, code + ": " + message, context);
    }

    public static void ErrorNullRef(string category, string name, Object context = null)
    {
        Write(Level.Error, category, "Null reference: " + name, context);
    }

    public static void WarnNullRef(string category, string name, Object context = null)
    {
        Write(Level.Warning, category, "Null reference: " + name, context);
    }

    /// <summary>
    /// Logs the error only the first time its id is seen.
    /// </summary>
    public static void ErrorOnce(string category, string id, string message, Object context = null)
    {
        // HashSet.Add returns false for an id already seen, so the check and the record happen in
        // one step.
        if (loggedOnce.Add(id))
        {
            Error(category, message, context);
        }
    }

    public static void ErrorIf(string category, bool condition, string message, Object context = null)
    {
        if (condition)
        {
            Error(category, message, context);
        }
    }

    public static void ErrorIf(string category, bool condition, ErrorCode code, string message, Object context = null)
    {
        if (condition)
        {
            Error(category, code, message, context);
        }
    }

    /// <summary>
    /// Here the condition comes before the category, unlike in ErrorIf.
    /// </summary>
    public static void WarnIf(bool condition, string category, string message, Object context = null)
    {
        if (condition)
        {
            Write(Level.Warning, category, message, context);
        }
    }

    public static void WarnMissingIf(bool condition, string category, string message, Object context = null)
    {
        if (condition)
        {
            Write(Level.Warning, category, "Missing: " + message, context);
        }
    }

    public static void Info(string message)
    {
        Write(Level.Info, string.Empty, message, null);
    }

    private static void Write(Level level, string category, string message, Object context)
    {
        Category entry;
        // The first write to a category registers it at None, so every category used appears in
        // LogLevels.
        if (!instance.LogLevels.TryGetValue(category, out entry))
        {
            entry = new Category();
            instance.LogLevels.Add(category, entry);
        }
        var shownLevel = entry.Level == Level.None ? DefaultLevel : entry.Level;
        // Errors always pass, because shownLevel is never below Error.
        if (!LogEverything && level > shownLevel)
        {
            return;
        }

        var text = "[" + category + "] " + message;
        lastLogs.Add(new LogMessage { Level = level, Text = text });
        if (lastLogs.Count > MaxLastLogs)
        {
            // Dropping index 0 keeps the newest 100 messages.
            lastLogs.RemoveAt(0);
        }

        switch (level)
        {
            case Level.Error:
                Debug.LogError(text, context);
                break;
            case Level.Warning:
                Debug.LogWarning(text, context);
                break;
            // Info goes here.
            default:
                Debug.Log(text, context);
                break;
        }
    }
}
