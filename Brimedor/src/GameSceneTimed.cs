/// <summary>
/// Passes the fixed category "LoadingTime" and the given message to LogTimed.
/// </summary>
public class GameSceneTimed : LogTimed {
	public GameSceneTimed(string message)
		: base("LoadingTime", message) {
	}
}
