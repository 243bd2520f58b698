/*
 * Matches entities whose bounds overlap a fixed rectangle. It also carries the InGrid flag and a
 * selection type given at construction, and prints as that rectangle.
 */
using UnityEngine;
using TrollsModel.Rules;

public class SquareEntityMatcher : IEntityMatcher
{
    public SquareEntityMatcher(Rect bounds, bool inGrid, TargetingSelectionType selection)
    {
        Bounds = bounds;
        InGrid = inGrid;
        Selection = selection;
    }

    public Rect Bounds { get; private set; }

    public bool InGrid { get; private set; }

    public TargetingSelectionType Selection { get; private set; }

    public bool Match(Entity entity) { return entity.Bounds.Overlaps(Bounds); }

    public override string ToString() { return Bounds.ToString(); }
}
