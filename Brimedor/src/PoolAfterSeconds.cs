using System;
using UnityEngine;

/// <summary>
/// An effect that goes back to its prefab's pool the given number of seconds after it was taken
/// out. Whoever takes it from the pool sets Prefab; without one it is destroyed instead.
/// </summary>
public class PoolAfterSeconds : BehaviourExt
{
    [NonSerialized]
    public GameObject Prefab;

    [SerializeField]
    private float seconds = 1f;

    private float timeLeft;

    private void OnEnable()
    {
        timeLeft = seconds;
    }

    private void Update()
    {
        timeLeft -= Time.deltaTime;
        if (timeLeft > 0f)
        {
            return;
        }

        if (Prefab != null)
        {
            PoolService.Put(Prefab, GameObject);
        }
        else
        {
            PoolService.Destroy(GameObject);
        }
    }
}
