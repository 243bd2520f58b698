/*
 * When OnDropItem runs, spawns a pooled Prefab at the unit's position with a 0.5-second FadeInOut,
 * then destroys this object.
 */
using UnityEngine;

public class ReplaceItem : PausableCoroutineBehaviour {
    public GameObject Prefab;

    void OnDropItem(Unit unit) {
        var clone = PoolService.Instantiate(Prefab) as GameObject;
        clone.transform.position = unit.Position;
        clone.AddComponent<FadeInOut>().FadingLength = 0.5f;
        PoolService.Destroy(GameObject);
    }
}
