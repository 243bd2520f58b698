using System;

/// <summary>
/// Disposable so it can wrap a block in using; both members do nothing.
/// </summary>
public class LogTimed : IDisposable
{
	/// <summary>The default constructor.</summary>
	/// <param name="category">The category of the message.</param>
	/// <param name="message">The log message.</param>
	public LogTimed(string category, string message)
	{
	}

	// Other methods
	public void Dispose()
	{
	}
}
