/*
 * Returns this game object to the pool under its Prefab key when OnDone is called.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class PoolWhenDone : MonoBehaviour
{
    /// <summary>
    /// Not serialized, so it has to be set at runtime before OnDone runs.
    /// </summary>
    [NonSerialized]
    private Object prefab;

    public Object Prefab
    {
        get { return prefab; }
        set { prefab = value; }
    }

    public void OnDone()
    {
        PoolService.Put(Prefab, gameObject);
    }
}
