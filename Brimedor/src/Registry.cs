/*
 * Keeps the units, projectiles, grid reservations, corpses and effect objects of one stage, and
 * answers targeting queries over them. Add sorts units by runtime type: trolls, vikings, and every
 * other unit into a tiles list. Remove parks a unit's game object among the corpses, frees its
 * reserved cell and drops it from its list, while a projectile goes back to the pool. The
 * matcher-based finders read the matcher's Selection to return all matches, a random one, the
 * leftmost, the rightmost or the first. Clear tears everything down and leaves the registry empty
 * for reuse.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Remoting;
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;
using Random = UnityEngine.Random;

public class Registry {
    /// <summary>
    /// Shared empty results for queries that find nothing; callers get the same instance each time.
    /// </summary>
    private static readonly List<Unit> EmptyUnitList = new List<Unit>();
    private static readonly List<Troll> EmptyTrollList = new List<Troll>();
    /// <summary>
    /// Holds every unit that is neither a Troll nor a Viking, as routed by Add.
    /// </summary>
    private readonly List<Unit> tiles = new List<Unit>(10);
    private readonly List<Viking> vikings = new List<Viking>(10);
    private readonly List<Troll> trolls = new List<Troll>(10);
    private readonly List<Projectile> projectiles = new List<Projectile>();
    /// <summary>
    /// Maps a grid cell to the unit holding it; Reserve keeps each unit on at most one cell,
    /// recorded in the unit's ReservedGrid.
    /// </summary>
    private readonly Dictionary<Vector2, Unit> reservedGrids = new Dictionary<Vector2, Unit>();
    private List<GameObject> corpses;
    private List<GameObject> effects;
    /// <summary>
    /// Sentinel value for a unit's ReservedGrid meaning it holds no cell.
    /// </summary>
    private static readonly Vector2 forbiddenGridTile = -Vector2.one;

    public Registry() {
        // The effects list starts with room for 100 objects.
        effects = new List<GameObject>(100);
        
        corpses = new List<GameObject>();
    }

    public Dictionary<Vector2, Unit> ReservedGrids {
        get { return reservedGrids; }
    }

    /// <summary>
    /// Null is ignored. The Troll check runs before the Viking check, so a unit is only ever stored
    /// in one list.
    /// </summary>
    public void Add(Unit entity) {
        if (entity == null) {
            return;
        }
        if (entity is Troll) {
            trolls.Add(entity as Troll);
        }else if (entity is Viking) {
            vikings.Add(entity as Viking);
        }
        else {
            tiles.Add(entity);
        }
    }

    public void Add(Projectile projectile) {
        projectiles.Add(projectile);
    }

    /// <summary>
    /// Always returns true, whether or not the entity was a unit, a projectile, or present at all.
    /// </summary>
    public bool Remove(Entity entity) {
        var unit = entity as Unit;
        if (unit != null) {
            // The unit's game object is not destroyed here but kept until Clear destroys the
            // corpses.
            corpses.Add(unit.GameObject);
            // A unit that never reserved, or was already released, still holds the sentinel and is
            // skipped.
            if(!unit.ReservedGrid.Equals(forbiddenGridTile)) {
                reservedGrids.Remove(unit.ReservedGrid);
                unit.ReservedGrid = forbiddenGridTile;
            }
            if (entity is Viking) {
                vikings.Remove(entity as Viking);
            }else if (entity is Troll) {
                trolls.Remove(entity as Troll);
            }
            else {
                tiles.Remove(entity as Unit);
            }

            return true;
        }
        // Projectiles are not destroyed but returned to the pool under their prefab.
        Projectile projectile = (entity as Projectile);
        if (projectile != null) {
            projectiles.Remove(projectile);
            PoolService.Put(projectile.Desc.Prefab, projectile.GameObject);
        }
        return true;
    }

    /// <summary>
    /// Returns the live list rather than a copy, so changes made by the caller change the registry.
    /// </summary>
    public List<Troll> FindTrolls() {
        return trolls;
    }

    public List<Viking> FindVikings() {
        return vikings;
    }

    public List<Projectile> FindProjectiles() {
        return projectiles;
    }

    /// <summary>
    /// Lazily yields trolls, then vikings, then other units, reading the lists by index when
    /// enumerated.
    /// </summary>
    public IEnumerable<Unit> FindUnits() {
        for (int i = 0; i < trolls.Count; i++) {
            yield return trolls[i];
        }
        for (var index = 0; index < vikings.Count; index++) {
            yield return vikings[index];
        }
        for (var index = 0; index < tiles.Count; index++) {
            var t = tiles[index];
            yield return t;
        }
    }

    /// <summary>
    /// Dispatches on Selection; All and any other unlisted value fall to the first-match search.
    /// </summary>
    public Troll FindTroll(IUnitMatcher matcher) {
        switch (matcher.Selection) {
            case TargetingSelectionType.Random:
                return FindOneRandomTroll(matcher);
            case TargetingSelectionType.Left:
                return FindLeftmostTroll(matcher);
            case TargetingSelectionType.Right:
                return FindRightmostTroll(matcher);
            default:
                return FindOneTroll(matcher);
        }
    }

    public Viking FindViking(IUnitMatcher matcher) {
        switch (matcher.Selection) {
            case TargetingSelectionType.Random:
                return FindOneRandomViking(matcher);
            case TargetingSelectionType.Left:
                return FindLeftmostViking(matcher);
            case TargetingSelectionType.Right:
                return FindRightmostViking(matcher);
            default:
                return FindOneViking(matcher);
        }
    }

    /// <summary>
    /// Builds its result eagerly. Single-pick selections come back as a new one-element list, or as
    /// the shared empty list when nothing matches.
    /// </summary>
    public IEnumerable<Troll> FindTrolls(IUnitMatcher matcher) {
        switch (matcher.Selection) {
            case TargetingSelectionType.All:
                // Null entries are skipped and only units accepted by the matcher are copied.
                List<Troll> list = new List<Troll>(trolls.Count);
                using (List<Troll>.Enumerator enumerator = trolls.GetEnumerator()) {
                    Troll troll = null;
                    while (enumerator.MoveNext()) {
                        troll = enumerator.Current;
                        if (troll != null && matcher.Match(troll)) {
                            list.Add(troll);
                        }
                    }
                }
                return list;
            case TargetingSelectionType.Random:
                Troll oneRandomTroll = FindOneRandomTroll(matcher);
                return oneRandomTroll == null ? EmptyTrollList : new List<Troll> {oneRandomTroll};
            case TargetingSelectionType.Left:
                Troll leftmostTroll = FindLeftmostTroll(matcher);
                return leftmostTroll == null ? EmptyTrollList : new List<Troll> {leftmostTroll};
            case TargetingSelectionType.Right:
                Troll rightmostTroll = FindRightmostTroll(matcher);
                return rightmostTroll == null ? EmptyTrollList : new List<Troll> {rightmostTroll};
            default:
                Troll oneTroll = FindOneTroll(matcher);
                return oneTroll == null ? EmptyTrollList : new List<Troll> {oneTroll};
        }
    }

    /// <summary>
    /// Unlike the troll version this is an iterator, so the search runs only when the caller
    /// enumerates the result and sees the vikings as they are at that time.
    /// </summary>
    public IEnumerable<Viking> FindVikings(IUnitMatcher matcher) {
        switch (matcher.Selection) {
            case TargetingSelectionType.All:
                var enumerator = vikings.GetEnumerator();
                Viking viking = null;
                while (enumerator.MoveNext())
                {
                    viking = enumerator.Current;
                    if (viking == null || !matcher.Match(viking)) continue;
                    yield return viking;
                }
                break;
            case TargetingSelectionType.Random:
                Viking unit = FindOneRandomViking(matcher);
                // Uses the unit's implicit bool conversion, so a null result yields nothing.
                if (unit) {
                    yield return unit;
                }
                break;
            case TargetingSelectionType.Left:
                Viking leftmost = FindLeftmostViking(matcher);
                if (leftmost) {
                    yield return leftmost;
                }
                break;
            case TargetingSelectionType.Right:
                Viking rightmost = FindRightmostViking(matcher);
                if (rightmost) {
                    yield return rightmost;
                }
                break;
            default:
                Viking one = FindOneViking(matcher);
                if (one) {
                    yield return one;
                }
                break;
        }
    }

    /// <summary>
    /// Player-side matchers search trolls and Enemy-side matchers search vikings; any other side
    /// gets the empty list.
    /// </summary>
    public IEnumerable<Unit> FindUnits(IUnitMatcher matcher) {
        if (matcher.Side == UnitSide.Player) {
            return FindTrolls(matcher).Cast<Unit>();
        }
        if (matcher.Side == UnitSide.Enemy) {
            return FindVikings(matcher).Cast<Unit>();
        }
        return EmptyUnitList;
    }

    private Troll FindOneTroll(IUnitMatcher matcher) {
        return trolls.FirstOrDefault(matcher.Match);
    }

    private Viking FindOneViking(IUnitMatcher matcher) {
        var enumerator = vikings.GetEnumerator();
        while (enumerator.MoveNext())
        {
            var unit = enumerator.Current;
            if (unit == null || !matcher.Match(unit)) continue;
            return unit;
        }
        return null;
    }

    private Viking FindOneRandomViking(IUnitMatcher matcher) {
        var matchingUnits = vikings.Where(matcher.Match).ToList();
        // Random.Range with int bounds excludes the upper bound, so with 3 matches the index is 0,
        // 1 or 2.
        return matchingUnits.Count == 0 ? null : matchingUnits[Random.Range(0, matchingUnits.Count)];
    }

    private Troll FindOneRandomTroll(IUnitMatcher matcher) {
        var matchingUnits = trolls.Where(matcher.Match).ToList();
        return matchingUnits.Count == 0 ? null : matchingUnits[Random.Range(0, matchingUnits.Count)];
    }

    /// <summary>
    /// Scans for the smallest Position.x starting from float.MaxValue. Because only a strictly
    /// smaller x replaces the best, ties keep the earlier unit: with x values 3, 1, 1 the first
    /// unit at 1 wins. Returns null if nothing matches.
    /// </summary>
    public Troll FindLeftmostTroll(IUnitMatcher matcher) {
        float minPositionX = float.MaxValue;
        Troll leftmostUnit = null;
        Troll unit = null;
        using (List<Troll>.Enumerator enumerator = trolls.GetEnumerator()) {
            while (enumerator.MoveNext()) {
                unit = enumerator.Current;
                if (unit == null || !matcher.Match(unit)) {
                    continue;
                }
                float unitPositionX = unit.Position.x;
                if (unitPositionX >= minPositionX) continue;
                leftmostUnit = unit;
                minPositionX = unitPositionX;
            }
            return leftmostUnit;
        }
    }

    public Viking FindLeftmostViking(IUnitMatcher matcher) {
        float minPositionX = float.MaxValue;
        Viking leftmostUnit = null;
        Viking unit;

        var enumerator = vikings.GetEnumerator();
        while (enumerator.MoveNext())
        {
            unit = enumerator.Current;
            if (unit == null || !matcher.Match(unit)) continue;
            float unitPositionX = unit.Position.x;
            if (unitPositionX >= minPositionX) continue;
            leftmostUnit = unit;
            minPositionX = unitPositionX;
        }
        return leftmostUnit;
    }

    /// <summary>
    /// Mirror of the leftmost search: starts at float.MinValue, the most negative float, and only a
    /// strictly larger x replaces the best, so ties keep the earlier troll.
    /// </summary>
    private Troll FindRightmostTroll(IUnitMatcher matcher) {
        float maxPositionX = float.MinValue;
        Troll rightmostUnit = null;
        Troll unit;
        
        var enumerator = trolls.GetEnumerator();
        while (enumerator.MoveNext())
        {
            unit = enumerator.Current;
            if (unit == null || !matcher.Match(unit)) continue;
            float unitPositionX = unit.Position.x;
            if (unitPositionX <= maxPositionX) continue;
            rightmostUnit = unit;
            maxPositionX = unitPositionX;
        }
        return rightmostUnit;
    }

    private Viking FindRightmostViking(IUnitMatcher matcher) {
        float maxPositionX = float.MinValue;
        Viking rightmostUnit = null;
        Viking unit;
        
        var enumerator = vikings.GetEnumerator();
        while (enumerator.MoveNext())
        {
            unit = enumerator.Current;
            if (unit == null || !matcher.Match(unit)) continue;
            float unitPositionX = unit.Position.x;
            if (unitPositionX <= maxPositionX) continue;
            rightmostUnit = unit;
            maxPositionX = unitPositionX;
        }
        return rightmostUnit;
    }

    public bool IsReserved(Vector2 grid) {
        return reservedGrids.ContainsKey(grid);
    }

    /// <summary>
    /// True only when a unit occupies the cell and its rule has a Tile part whose
    /// BlockFlatProjectileTargeting is set.
    /// </summary>
    public bool BlocksFlatProjectileTargeting(Vector2 grid) {
        Unit unit = reservedGrids.TryGetValue(grid);
        return unit != null && unit.UnitRule.Tile != null && unit.UnitRule.Tile.BlockFlatProjectileTargeting;
    }

    /// <summary>
    /// Does nothing if the cell is already taken, even by this same unit, or if the unit does not
    /// reserve grids. Otherwise the unit's previous cell is freed first, so moving a unit never
    /// leaves a stale entry behind.
    /// </summary>
    public void Reserve(Vector2 grid, Unit unit) {
        if (IsReserved(grid)) return;
        if (!unit.ReservesGrid) return;
        if (!unit.ReservedGrid.Equals(forbiddenGridTile)) {
            reservedGrids.Remove(unit.ReservedGrid);
        }
        reservedGrids[grid] = unit;
        unit.ReservedGrid = grid;
    }

    /// <summary>
    /// The unit's ReservedGrid is reset to the sentinel even when it does not reserve grids.
    /// </summary>
    public void RemoveReservation(Unit unit) {
        if (unit.ReservesGrid){
            if (!unit.ReservedGrid.Equals(forbiddenGridTile)) {
                reservedGrids.Remove(unit.ReservedGrid);
            }
        }
        unit.ReservedGrid = forbiddenGridTile;
    }

    /// <summary>
    /// For each unit: its rule and settings go back to the pool, it leaves the stage, and its game
    /// object is destroyed. The list is emptied only after the loop.
    /// </summary>
    private void ClearUnitList<T>(List<T> units) where T: Unit{
        for (int i = 0; i < units.Count; i++) {
            PoolService.Put(units[i].UnitRule, units[i].Settings);
            units[i].RemoveUnitFromStage();
            PoolService.Destroy(units[i].GameObject);
        }
        units.Clear();
    }

    /// <summary>
    /// Order: projectiles are pooled, units of all three kinds are torn down, reservations are
    /// dropped, then corpses and effects are destroyed.
    /// </summary>
    public void Clear() {
        for (int i = 0; i < projectiles.Count; i++) {
           PoolService.Put(projectiles[i].Desc.Prefab, projectiles[i].GameObject);
        }
        projectiles.Clear();

        ClearUnitList(trolls);
        ClearUnitList(vikings);
        ClearUnitList(tiles);

        reservedGrids.Clear();

        for (int i = 0; i < corpses.Count; i++) {
            // The implicit bool check skips entries whose objects are already destroyed or null.
            if (corpses[i])
                PoolService.Destroy(corpses[i]);
        }
        corpses.Clear();

        for (int i = 0; i < effects.Count; i++) {
            if (effects[i])
                PoolService.Destroy(effects[i]);
        }
        effects.Clear();
    }

  /// <summary>
  /// Effects added here are destroyed by Clear unless RemoveEffect takes them out first.
  /// </summary>
  public void AddEffect(GameObject effect) {
   effects.Add(effect);
  }

  public void RemoveEffect(GameObject effect) {
   effects.Remove(effect);
  }

}
