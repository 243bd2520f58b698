/// <summary>
/// Log categories shared by several files.
/// </summary>
public static class LogTag
{
    public const string Render = "Render";
    public const string ScrollrectFocus = "ScrollRectFocus";
}
