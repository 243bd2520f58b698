/// <summary>
/// ScriptedLevel subclass with an empty body, relying wholly on the base.
/// </summary>
public class ScriptedLevelTutorialMiner : ScriptedLevel { }
