/*
 * Keeps each listed particle system's start size proportional to a transform's x scale; for
 * example, a base of 0.5 at scale 2 gives 1.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScaleParticleSystem : MonoBehaviour
{
    #region Fields

    [SerializeField]
    private List<ParticleSystem> systems;

    [SerializeField]
    private Transform scale;

    private List<float> startSizes = new List<float>();

    #endregion Fields

    #region MonoBehaviors

    public void Start()
    {
        for (int i = 0; i < systems.Count; ++i)
        {
            ParticleSystem system = systems[i];
            // Base sizes are stored in the same order as systems, and Update indexes both lists
            // together.
            startSizes.Add(system.startSize);
        }
    }

    public void Update()
    {
        for (int i = 0; i < systems.Count; ++i)
        {
            ParticleSystem system = systems[i];
            system.startSize = scale.localScale.x * startSizes[i];
        }
    }

    #endregion MonoBehaviors
}
