using System;
using UnityEngine;

/// <summary>
/// A prefab and how many copies of it PoolService puts into the pool at start.
/// </summary>
[Serializable]
public class PoolCount
{
    [SerializeField]
    private int count;
    [SerializeField]
    private GameObject prefab;

    public int Count
    {
        get { return count; }
    }

    public GameObject Prefab
    {
        get { return prefab; }
    }
}
