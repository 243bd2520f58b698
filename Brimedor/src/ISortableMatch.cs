/*
 * Contract for items ordered by an integer sort order and an update timestamp.
 */
using System;

public interface ISortableMatch
{
    int SortOrder { get; }

    DateTime Updated { get; }
}
