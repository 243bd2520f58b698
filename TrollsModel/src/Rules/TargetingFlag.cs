using System;

namespace TrollsModel.Rules
{
    /// <summary>
    /// Bit flags; None is the empty set. Any new flag must use 1 &lt;&lt; 7.
    /// </summary>
    [Flags]
    public enum TargetingFlag
    {
        None = 0,
        HighlightRow = 1 << 0,
        HighlightColumn = 1 << 1,
        RowLock = 1 << 2,
        ColumnLock = 1 << 3,
        LaneLock = 1 << 4,
        Front = 1 << 5,
        Ground = 1 << 6
    }
}
