using System.Collections.Generic;
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;

/// <summary>
/// Builds the unit matchers targeting and projectiles use. Areas are rectangles on the field; a
/// lane is a band half a unit high around the lane's centre line, so only units standing in it
/// overlap. The "in grid" matchers cover the stage's game field, so units still walking in from
/// the right are left out.
/// </summary>
public static class Matchers
{
    private const float LaneHeight = 0.5f;
    private const float PointSize = 0.1f;

    public static IUnitMatcher AllTrollsInGridMatcher
    {
        get { return CreateGameFieldMatcher(UnitSide.Player, TargetingSelectionType.All); }
    }

    public static IUnitMatcher AllVikingsInGridMatcher
    {
        get { return CreateGameFieldMatcher(UnitSide.Enemy, TargetingSelectionType.All); }
    }

    public static IUnitMatcher AllUnitsInGridMatcher
    {
        get { return CreateGameFieldMatcher(UnitSide.None, TargetingSelectionType.All); }
    }

    public static IUnitMatcher LeftmostVikingInGridMatcher
    {
        get { return CreateGameFieldMatcher(UnitSide.Enemy, TargetingSelectionType.Left); }
    }

    private static IUnitMatcher CreateGameFieldMatcher(UnitSide side, TargetingSelectionType selection)
    {
        return new SquareUnitMatcher(Stage.Instance.GameField, side, selection);
    }

    public static IUnitMatcher CreateSideMatcher(UnitSide side, TargetingSelectionType selection)
    {
        return new UnitSideMatcher(side, selection);
    }

    /// <summary>
    /// Width by height, centred on the position. The source is not used to place the area.
    /// </summary>
    public static IUnitMatcher CreateAreaMatcher(IEffectSource source, Vector2 position, float width, float height,
        UnitSide side, TargetingSelectionType selection, List<string> categories = null,
        IEnumerable<Unit> ignoreUnits = null)
    {
        var bounds = new Rect(position.x - width / 2, position.y - height / 2, width, height);
        return new SquareUnitMatcher(bounds, side, selection, categories, ignoreUnits);
    }

    /// <summary>
    /// The source's lane from BackRange behind it to FrontRange ahead of it, as it faces. E.g. a
    /// source at x 2 facing right with ranges 0 and 8 covers x 2 to 10.
    /// </summary>
    public static SquareUnitMatcher CreateRangeMatcher(IEffectSource source, TargetingRule targeting, UnitSide side,
        TargetingSelectionType selection, IEnumerable<Unit> ignoreUnits = null)
    {
        var bounds = CreateRangeBounds(source.Position, source.Facing, targeting.BackRange, targeting.FrontRange, LaneHeight);
        return new SquareUnitMatcher(bounds, side, selection, targeting.Categories, ignoreUnits);
    }

    /// <summary>
    /// Like a range, but over the unit's lane and the lanes on either side of it.
    /// </summary>
    public static IUnitMatcher CreateTrilaneRangeMatcher(Unit unit, float backRange, float frontRange, UnitSide side,
        TargetingSelectionType selection, List<string> categories = null, IEnumerable<Unit> ignoreUnits = null)
    {
        var bounds = CreateRangeBounds(unit.Position, unit.Facing, backRange, frontRange, 2 + LaneHeight);
        return new SquareUnitMatcher(bounds, side, selection, categories, ignoreUnits);
    }

    /// <summary>
    /// Units whose bounds cover the centre of the grid cell.
    /// </summary>
    public static IUnitMatcher CreateGridMatcher(Vector2 grid, UnitSide side, TargetingSelectionType selection)
    {
        return CreateAreaMatcher(null, grid, PointSize, PointSize, side, selection);
    }

    private static Rect CreateRangeBounds(Vector2 position, Facing facing, float backRange, float frontRange, float height)
    {
        var xMin = facing == Facing.Right ? position.x - backRange : position.x - frontRange;
        return new Rect(xMin, position.y - height / 2, backRange + frontRange, height);
    }
}
