/*
 * Places army slots at a list of preset positions, one pooled slot prefab per position. It fills
 * them with unit rules taken from enemy spawns or from prespawned grid units. Each rule is wrapped
 * in a minimal unit UpgradeRule so the slot can resolve its UnitRule and spawn the figure. Slots
 * are returned to the pool through the same prefab.
 */
using System;
using System.Collections.Generic;
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;

namespace Brimedor.Army
{
  public class UnitPositionLayout : BehaviourExt
  {
    [SerializeField]
    private GameObject prefab;
    [SerializeField]
    private Transform content;
    [SerializeField]
    private float scale;
    [SerializeField]
    private List<Transform> unitPositions;

    public List<Transform> UnitPositions
    {
      get => this.unitPositions;
      set => this.unitPositions = value;
    }

    /// <summary>
    /// Collects enemy rules in spawn order, skipping repeats, and stops once every position holds
    /// one. The source list never grows past the number of positions, so at most one slot is
    /// created per position.
    /// </summary>
    public void CreateVikingSlots(
      List<SpawnTime> spawns,
      List<SelectionUnitSlot> vikingSlots)
    {
      List<UnitRule> source = new List<UnitRule>();
      int positionCount = this.UnitPositions.Count;
      for (int index = 0; index < spawns.Count; ++index)
      {
        SpawnTime spawn = spawns[index];
        if (spawn.EnemyRule != null)
        {
          UnitRule enemyRule = spawn.EnemyRule;
          if (!source.Contains(enemyRule))
            source.Add(enemyRule);
          if (source.Count == positionCount)
            break;
          // When the spawns left can no longer exceed the free positions, all of their enemy rules
          // are appended without deduplication. Example: 4 positions, 2 distinct types so far and
          // 2 spawns left gives 4 entries.
          int spawnsLeft = spawns.Count - 1 - index;
          int filledCount = source.Count;
          if (spawnsLeft <= positionCount - filledCount)
          {
            for (int i = index + 1; i < spawns.Count; ++i)
            {
              SpawnTime spawnTime = spawns[i];
              UnitRule unitRule = spawnTime.EnemyRule;
              if (unitRule != null)
                source.Add(unitRule);
            }
            break;
          }
        }
      }
      int max = Mathf.Min(positionCount, source.Count);
      this.CreateUnitSlots(Facing.Left, max, vikingSlots);
      // Pairs each entry of vikingSlots with the source rule at the same index, so the list should
      // hold only the slots just created.
      for (int index = 0; index < vikingSlots.Count; ++index)
      {
        SelectionUnitSlot vikingSlot = vikingSlots[index];
        vikingSlot.Rule = this.CreateUpgradeRule(source[index]);
      }
    }

    public void CreateTileSlots(
      List<UnitGridSetup> prespawned,
      List<SelectionUnitSlot> tileSlots)
    {
      List<UnitRule> source = new List<UnitRule>();
      for (int index = 0; index < prespawned.Count; ++index)
      {
        UnitGridSetup unitGridSetup = prespawned[index];
        // Only units flagged ShowInArmy are shown. Any beyond the number of positions get no slot.
        if (unitGridSetup.ShowInArmy)
          source.Add(unitGridSetup.UnitRule);
      }
      int count = this.UnitPositions.Count;
      int max = Mathf.Min(count, source.Count);
      this.CreateUnitSlots(Facing.Left, max, tileSlots);
      for (int index = 0; index < max; ++index)
      {
        SelectionUnitSlot tileSlot = tileSlots[index];
        tileSlot.Rule = this.CreateUpgradeRule(source[index]);
      }
    }

    private UpgradeRule CreateUpgradeRule(UnitRule unitRule)
    {
      UpgradeRule upgradeRule = new UpgradeRule();
      upgradeRule.Type = UpgradeType.Unit;
      upgradeRule.UpgradedEntityName = unitRule.Name;
      return upgradeRule;
    }

    /// <summary>
    /// max must not exceed UnitPositions.Count. Each slot takes its position and a sort order from
    /// the floor of the position's z, for example z 2.7 gives 2, and is added to the end of slots.
    /// </summary>
    public void CreateUnitSlots(Facing facing, int max, List<SelectionUnitSlot> slots)
    {
      for (int index = 0; index < max; ++index)
      {
        GameObject gameObject = PoolService.Get(this.prefab, this.content);
        SelectionUnitSlot component = gameObject.GetComponent<SelectionUnitSlot>();
        component.Scale = this.scale;
        component.Index = index;
        component.Facing = facing;
        component.SortOrder = Mathf.FloorToInt(this.UnitPositions[index].localPosition.z);
        component.gameObject.SetLayerRecursively(5);
        gameObject.transform.localPosition = this.UnitPositions[index].localPosition;
        slots.Add(component);
      }
    }

    public void DestroySlots(List<GameObject> slots)
    {
      PoolService.PutAndClear(this.prefab, slots);
    }

    public void DestroySlots(List<SelectionUnitSlot> slots)
    {
      PoolService.PutAndClear<SelectionUnitSlot>(this.prefab, slots);
    }
  }
}
