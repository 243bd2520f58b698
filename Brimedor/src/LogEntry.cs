/*
 * Plain data holder for one log message, with its condition, stack trace, type, short form and
 * display flags.
 */
using UnityEngine;

public class LogEntry
{
    public bool Open;
    public string Short;
    public bool IsShort;
    public string Condition;
    public string StackTrace;
    public LogType Type;
}
