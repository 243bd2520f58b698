/*
 * Pooled heal effect. Each time it is enabled, it plays its sound and particle systems, then
 * returns itself to the pool once timer seconds have passed.
 */
using System.Collections.Generic;
using Brimedor;
using UnityEngine;

public class HealParticle : BehaviourExt
{
    /// <summary>
    /// Not serialized; whoever spawns the effect sets it so that Done can hand the object back
    /// under that prefab.
    /// </summary>
    [System.NonSerialized]
    private GameObject prefab;

    [Audio]
    [SerializeField]
    private string sound;

    [SerializeField]
    private List<ParticleSystem> systems;

    [SerializeField]
    private float timer;

    private float playTime;

    public GameObject Prefab
    {
        get
        {
            return this.prefab;
        }

        set
        {
            this.prefab = value;
        }
    }

    public void OnEnable()
    {
        this.Play();
    }

    public void Play()
    {
        // The sound is skipped when no Sound instance exists or no name is set.
        if (Sound.HasInstance() && !string.IsNullOrEmpty(this.sound)) {
            Sound.Instance.Play(this.sound);
        }

        this.PlayParticles();
        this.playTime = Time.time;
    }

    public void LateUpdate()
    {
        // The effect ends timer seconds after it was played.
        if (Time.time >= this.playTime + this.timer) {
            // Example: played at 10.0 with a timer of 1.5, it is returned at the first LateUpdate
            // at or after 11.5.
            this.Done();
        }
    }

    private void Done()
    {
        this.playTime = 0;
        PoolService.Put(this.prefab, this.GameObject);
    }

    public void PlayParticles()
    {
        for (int i = 0; i < systems.Count; i++) {
            ParticleSystem curr = systems[i];
            if (curr != null)
                curr.Play(true);
        }
    }
}
