using Polyglot;
using System.Linq;

/// <summary>
/// Shortcuts on Polyglot's LocalizedText: each sets what it is given and refreshes the text.
/// </summary>
public static class LocalizedTextExtensions
{
	/// <summary>
	/// Shows key formatted with parameters; null parameters show the key's text alone.
	/// </summary>
	public static void UpdateLayout(this LocalizedText localizedText, string key, params object[] parameters)
	{
		localizedText.Parameters.Clear();
		if (parameters != null)
		{
			localizedText.Parameters.AddRange(parameters);
		}

		localizedText.Key = key;
	}

	/// <summary>
	/// For an array of values, as in new[] { amount }: each value is one parameter.
	/// </summary>
	public static void UpdateLayout<T>(this LocalizedText localizedText, string key, T[] parameters)
	{
		localizedText.UpdateLayout(key, parameters.Cast<object>().ToArray());
	}

	/// <summary>
	/// Makes parameter the only parameter; the key stays.
	/// </summary>
	public static void SetParameter(this LocalizedText localizedText, object parameter)
	{
		localizedText.SetParameters(parameter);
	}
}
