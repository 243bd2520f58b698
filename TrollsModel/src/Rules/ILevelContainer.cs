using System.Collections.Generic;

namespace TrollsModel.Rules
{
	/// <summary>
	/// Exposes a read-only list of level names held by a container.
	/// </summary>
	public interface ILevelContainer 
	{
		List<string> LevelNames { get; }
	}
}
