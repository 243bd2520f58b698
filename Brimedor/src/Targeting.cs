/*
 * Turns a TargetingRule into an IEffectTarget. FindTarget dispatches on the rule's Mode to one
 * finder per mode, and a null rule, Default, or an unknown mode (which logs an error) returns the
 * given target unchanged. Unit-based finders resolve side and selection, build a matcher, query
 * Stage.Instance.Registry and convert the hits with ToEffectTarget. Position-based finders snap a
 * point with Stage.Instance.AlignAndClampToGridCell and wrap it in PositionEffectTarget. Every
 * finder except Self and Default needs Stage.Instance to be set.
 */
using System.Collections.Generic;
using System.Linq;
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;

public static class Targeting
{
    public static IEffectTarget FindTarget(IEffectSource source, TargetingRule targeting, IEnumerable<Unit> ignoreUnits = null)
    {
        // With no incoming target, NoEffectTarget.Default is passed on, and modes that read the
        // target use that placeholder.
        return FindTarget(source, NoEffectTarget.Default, targeting, ignoreUnits);
    }

    public static IEffectTarget FindTarget(
        IEffectSource source,
        IEffectTarget target,
        TargetingRule targeting,
        IEnumerable<Unit> ignoreUnits = null)
    {
        if (targeting == null)
        {
            return target;
        }

        switch (targeting.Mode)
        {
            case TargetingType.Area:
                return FindArea(source, target, targeting, ignoreUnits);
            case TargetingType.All:
                // All gets neither the target nor ignoreUnits, so neither affects its result.
                return FindAll(source, targeting);
            case TargetingType.TriLane:
                return FindTriLane(source, targeting, ignoreUnits);
            case TargetingType.Range:
                return FindInRange(source, targeting, ignoreUnits);
            case TargetingType.RandomOffset:
                return FindRandomOffset(source, target, targeting);
            case TargetingType.Grid:
                return FindInGrid(source, target, targeting);
            case TargetingType.Self:
                return FindSelf(source, target);
            case TargetingType.SpellLane:
                // SpellLane uses only the incoming target's position; the source is not consulted.
                return FindSpellLane(target.Position, targeting);
            case TargetingType.Default:
                return target;
            default:
                Log.Error("GameEffect", "Unknown TargetingType " + targeting.Mode);
                return target;
        }
    }

    private static IEffectTarget FindSelf(IEffectSource source, IEffectTarget originalTarget)
    {
        // A source with a unit resolves to that unit's own Target; otherwise the incoming target
        // passes through.
        if (source.Unit != null)
        {
            return source.Unit.Target;
        }

        return originalTarget;
    }

    /// <summary>
    /// Any side setting other than Friendly resolves to the enemy side.
    /// </summary>
    private static UnitSide FindTargetingSide(IEffectSource source, TargetingRule targeting)
    {
        return targeting.Side == UnitSideTargeting.Friendly ? source.Side : source.EnemySide;
    }

    /// <summary>
    /// Forward becomes Right or Left from the unit's facing; it reads source.Unit, so
    /// Forward needs a source with a unit.
    /// </summary>
    private static TargetingSelectionType FindTargetingSelection(IEffectSource source, TargetingRule targeting)
    {
        if (targeting.Selection != TargetingSelectionType.Forward)
        {
            return targeting.Selection;
        }

        return source.Unit.Facing == Facing.Right
            ? TargetingSelectionType.Right
            : TargetingSelectionType.Left;
    }

    private static IEffectTarget FindArea(
        IEffectSource source,
        IEffectTarget target,
        TargetingRule targeting,
        IEnumerable<Unit> ignoreUnits)
    {
        // A target-centred area with no target has no center, so nothing is matched.
        if (targeting.CenterAt == RelativeTargetingType.Target && !target.HasTarget)
        {
            return NoEffectTarget.Default;
        }

        var side = FindTargetingSide(source, targeting);
        var selection = FindTargetingSelection(source, targeting);
        var center = targeting.CenterAt == RelativeTargetingType.Target ? target.Position : source.Position;
        var snappedPosition = Stage.Instance.AlignAndClampToGridCell(center, targeting.ColumnLock, targeting.RowLock);
        var matcher = Matchers.CreateAreaMatcher(source, snappedPosition, targeting.Width, targeting.Height, side,
            selection, targeting.Categories, ignoreUnits);
        var units = Stage.Instance.Registry.FindUnits(matcher).ToList();

        // The unsnapped center, not the snapped cell, is handed on as the list's center.
        var results = ToEffectTarget(units, targeting, center);

        // When nothing matched, source-centred areas fall back to the source position and
        // target-centred ones keep the original target, but only when the rule has no category
        // filter. With categories set, the empty result stands.
        if (!results.HasTarget)
        {
            if (targeting.CenterAt == RelativeTargetingType.Source)
            {
                results = new PositionEffectTarget(source.Position);
            }
            else if (target.HasTarget && targeting.Categories.IsNullOrEmpty())
            {
                results = target;
            }
        }

        return results;
    }

    private static IEffectTarget ToEffectTarget(IList<Unit> units, TargetingRule targeting, Vector2 center)
    {
        // One unit becomes a ground point when GroundTarget is set. Otherwise it becomes the
        // unit's own Target when center is exactly Vector2.zero, which is what the Range, TriLane
        // and All finders pass. GroundTarget is ignored for two or more units.
        switch (units.Count)
        {
            case 0:
                return NoEffectTarget.Default;
            case 1:
                if (targeting.GroundTarget)
                {
                    return ToGroundTarget(units[0]);
                }

                if (center == Vector2.zero)
                {
                    return units[0].Target;
                }

                return new UnitListEffectTarget(units, center);
            default:
                return new UnitListEffectTarget(units, center);
        }
    }

    /// <summary>
    /// Aims at the unit's front edge: with position x 4 and size x 2, facing Right gives x 5 and
    /// facing Left gives x 3; y is unchanged.
    /// </summary>
    private static IEffectTarget ToGroundTarget(Unit unit)
    {
        var target = unit.Position;
        if (unit.Facing == Facing.Left)
        {
            target.x -= unit.Size.x / 2;
        }
        else
        {
            target.x += unit.Size.x / 2;
        }

        return new PositionEffectTarget(target);
    }

    private static IEffectTarget FindInRange(
        IEffectSource source, TargetingRule targeting, IEnumerable<Unit> ignoreUnits)
    {
        var side = FindTargetingSide(source, targeting);
        var selection = FindTargetingSelection(source, targeting);
        // The whole rule goes to the range matcher, so the range limits are read there, not here.
        var matcher = Matchers.CreateRangeMatcher(source, targeting, side, selection, ignoreUnits);
        var units = Stage.Instance.Registry.FindUnits(matcher).ToList();

        var results = ToEffectTarget(units, targeting, Vector2.zero);

        return results;
    }

    private static IEffectTarget FindTriLane(
        IEffectSource source, TargetingRule targeting, IEnumerable<Unit> ignoreUnits)
    {
        var side = FindTargetingSide(source, targeting);
        var selection = FindTargetingSelection(source, targeting);
        // TriLane reads source.Unit, so the source must have a unit.
        var matcher = Matchers.CreateTrilaneRangeMatcher(source.Unit, targeting.BackRange, targeting.FrontRange, side,
            selection, targeting.Categories, ignoreUnits);
        var units = Stage.Instance.Registry.FindUnits(matcher).ToList();


        var results = ToEffectTarget(units, targeting, Vector2.zero);

        return results;
    }

    public static IEffectTarget FindSpellLane(Vector2 position, TargetingRule targeting)
    {
        // The target's x is replaced with a far-negative value, so only its y and the snapping
        // call decide the resulting cell.
        position.x = -9999.0f;
        var snappedPosition =
            Stage.Instance.AlignAndClampToGridCell(position, targeting.ColumnLock, targeting.RowLock);

        return new PositionEffectTarget(snappedPosition);
    }

    private static IEffectTarget FindInGrid(IEffectSource source, IEffectTarget target, TargetingRule targeting)
    {
        if (targeting.CenterAt == RelativeTargetingType.Target && !target.HasTarget)
        {
            return NoEffectTarget.Default;
        }

        // Width is rounded up, and Height is used as a whole count of rows. For example, Width 2.5
        // gives 3 columns, halfWidth 1 and x offsets -1..1. Height 2 gives halfHeight 1 and y
        // offsets -1 and 0, so even sizes lean toward negative offsets.
        var width = Mathf.CeilToInt(targeting.Width);
        var halfWidth = width / 2;
        var halfHeight = targeting.Height / 2;
        var loopSize = targeting.Height * width;
        var possibleTargets = new Vector2[loopSize];
        var index = 0;

        // Grid coordinates are used here, unlike the world positions in the other finders.
        var center = targeting.CenterAt == RelativeTargetingType.Target ? target.Grid : source.Grid;
        // The block is shifted by FrontRange along x only, whatever the source's facing.
        var topLeft = new Vector2(center.x + targeting.FrontRange, center.y);

        for (var j = 0; j < targeting.Height; j++)
        {
            var yOffset = j - halfHeight;

            for (var i = 0; i < width; i++)
            {
                var xOffset = i - halfWidth;

                var blockPosition = new Vector2();
                blockPosition.x = topLeft.x + xOffset;
                blockPosition.y = topLeft.y + yOffset;
                // Both locks are forced on for each cell, so every candidate is snapped to a full
                // grid cell.
                blockPosition = Stage.Instance.AlignAndClampToGridCell(blockPosition, true, true);
                var grid = Vector2Helper.ToGrid(blockPosition);
                var tempResult = grid;

                // skip this block if it's reserved
                if (targeting.CheckReserved && Stage.Instance.Registry.IsReserved(grid))
                {
                    continue;
                }

                // Valid cells fill the array from the front, so after skips only the first index
                // entries hold data.
                possibleTargets[index].x = tempResult.x;
                possibleTargets[index].y = tempResult.y;
                index++;
            }
        }

        // After the decrement, index is the last filled slot. -1 means every cell was reserved or
        // the block had zero size.
        index--;
        if (index < 0)
        {
            return NoEffectTarget.Default;
        }

        // Selection is read unresolved here, so Forward is not mapped. The integer Random.Range
        // excludes its upper bound, hence index + 1. Non-random selection takes the last filled
        // cell, the final column of the final row in loop order.
        if (targeting.Selection == TargetingSelectionType.Random)
        {
            index = Random.Range(0, index + 1);
        }

        return new PositionEffectTarget(possibleTargets[index]);
    }

    private static IEffectTarget FindRandomOffset(IEffectSource source, IEffectTarget target, TargetingRule targeting)
    {
        if (targeting.CenterAt == RelativeTargetingType.Target && !target.HasTarget)
        {
            return NoEffectTarget.Default;
        }

        var center = targeting.CenterAt == RelativeTargetingType.Target ? target.Position : source.Position;
        // Picks a uniform float point in a Width by Height box around the center. For example,
        // center x 10 and Width 4 give x in [8, 12]. The point is then snapped by the rule's
        // locks.
        var halfWidth = targeting.Width / 2f;
        var halfHeight = targeting.Height / 2f;
        var x = Random.Range(center.x - halfWidth, center.x + halfWidth);
        var y = Random.Range(center.y - halfHeight, center.y + halfHeight);
        var position = new Vector2(x, y);

        var snappedPosition =
            Stage.Instance.AlignAndClampToGridCell(position, targeting.ColumnLock, targeting.RowLock);
        var tempResult = snappedPosition;

        return new PositionEffectTarget(tempResult);
    }

    private static IEffectTarget FindAll(IEffectSource source, TargetingRule targeting)
    {
        var side = FindTargetingSide(source, targeting);
        var selection = FindTargetingSelection(source, targeting);
        // Only side and selection are matched, so categories, ranges and ignoreUnits have no
        // effect in this mode.
        var matcher = Matchers.CreateSideMatcher(side, selection);
        var units = Stage.Instance.Registry.FindUnits(matcher).ToList();

        var results = ToEffectTarget(units, targeting, Vector2.zero);

        return results;
    }
}
