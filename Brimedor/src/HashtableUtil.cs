using System.Collections.Generic;

/// <summary>
/// Reads values out of a notification's payload, a dictionary parsed from JSON.
/// </summary>
public static class HashtableUtil
{
	/// <summary>
	/// The value as text; null when the key is missing or its value is null.
	/// </summary>
	public static string GetString(Dictionary<string, object> dict, string key)
	{
		return dict.TryGetValue(key)?.ToString();
	}

	/// <summary>
	/// The value when it is itself a dictionary; null otherwise.
	/// </summary>
	public static Dictionary<string, object> GetDict(Dictionary<string, object> dict, string key)
	{
		return dict.TryGetValue(key) as Dictionary<string, object>;
	}
}
