using System;
using UnityEngine;

/// <summary>
/// A particle effect that goes back to its prefab's pool by itself once its particles have died
/// out. Whoever takes it from the pool sets Prefab; without one it is destroyed instead.
/// </summary>
public class AutoPoolParticleSystem : BehaviourExt
{
    [NonSerialized]
    public GameObject Prefab;

    private ParticleSystem particles;

    private void OnEnable()
    {
        particles = GetComponentInChildren<ParticleSystem>();
        if (particles != null)
        {
            particles.Play();
        }
    }

    private void Update()
    {
        if (particles != null && particles.IsAlive())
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
