/*
 * On enable, copies PoolService's per-name instantiation counts into a list sorted by ascending
 * count, and removes every child of the grid.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class InstantiatePanel : MonoBehaviour {
    [SerializeField]
    private GameObject prefab;

    [SerializeField]
    private Transform grid;

    public void OnEnable()
    {
        var dictionairy = PoolService.InstantiateCount;
        var list = dictionairy.ToList();

        list.Sort(SortByValue);

        grid.DestroyChildren();
    }

    private int SortByValue(KeyValuePair<string, int> x, KeyValuePair<string, int> y)
    {
        return x.Value.CompareTo( y.Value);
    }
}
