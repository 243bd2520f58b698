using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// PoolService's pool for one prefab: the inactive copies ready for reuse and the parent they wait
/// under.
/// </summary>
public class PooledObject
{
    public readonly List<GameObject> Objects = new List<GameObject>();

    public Object Prefab { get; set; }

    public string PrefabName { get; set; }

    public Transform Parent { get; set; }
}
