/// <summary>
/// Gives the screen's width-to-height ratio and whether it is at least 1.335, where 1920x1080 gives
/// 1.78.
/// </summary>
public static class ScreenHelper
{
	public const float WideScreenRatio = 1.335f;
	public static float AspectRatio
	{
		get { return UnityEngine.Screen.width / (float)UnityEngine.Screen.height; }
	}
	public static bool IsWideScreen
	{
		get { return AspectRatio >= WideScreenRatio; }
	}
}
