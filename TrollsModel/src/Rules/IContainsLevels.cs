using System.Collections.Generic;

namespace TrollsModel.Rules
{
    /// <summary>
    /// Exposes a read-only list of per-level entries of type T.
    /// </summary>
    public interface IContainsLevels<T>
    {
        List<T> Levels { get; }
    }
}
