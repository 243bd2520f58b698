/*
 * Moves pooled harvest particles from where they spawn toward a resource icon, then reports each
 * particle that arrives. After Initialize sizes the buffers, LateUpdate waits out a delay for each
 * particle, then places it along an AnimationCurve between its captured start point and the icon.
 * Each particle that dies plays the gain sound and calls EndEffect on the village or mojo manager.
 * When the system is no longer alive, the object goes back to the pool.
 */
using System;
using JetBrains.Annotations;
using Brimedor;
using UnityEngine;

namespace Brimedor.Village
{
    public class HarvestEffect : BehaviourExt
    {
        [SerializeField]
        private ParticleSystem particleSystem;

        [SerializeField]
        private AnimationCurve position;

        /// <summary>
        /// Seconds of particle age before a particle starts moving toward the icon.
        /// </summary>
        [SerializeField]
        private float delay;

        [NonSerialized]
        private bool isActivated;

        [Audio]
        [SerializeField]
        private string gainSound;

        public HarvestResource HarvestResource { get; set; }

        /// <summary>
        /// One entry per particle slot, holding that particle's position at the moment its delay
        /// ended. Vector3.zero marks a slot whose position has not been captured yet.
        /// </summary>
        private Vector3[] currentVelocities;

        private ParticleSystem.Particle[] particles;

        /// <summary>
        /// Alive count from the previous frame. A drop in this count is how particle deaths are
        /// detected.
        /// </summary>
        private int previousNumParticlesAlive;

        private Vector3 TargetPosition
        {
            get
            {
                return HarvestResource.Icon.position;
            }
        }

        public bool Village { get; set; }

        public bool IsActivated { get { return isActivated; } private set { isActivated = value; } }

        public string GainSound { get { return gainSound; } set { gainSound = value; } }

        #region Init

        /// <summary>
        /// Must be called before LateUpdate does anything, because IsActivated stays false until
        /// the end of this method. The fresh arrays clear the start points left from any earlier
        /// use of this pooled object.
        /// </summary>
        public void Initialize(int count)
        {
            particleSystem.maxParticles = count;
            particles = new ParticleSystem.Particle[count];
            particleSystem.GetParticles(particles);

            currentVelocities = new Vector3[count];

            IsActivated = true;
        }

        #endregion

        [UsedImplicitly]
        public void LateUpdate()
        {
            if (!IsActivated)
            {
                return;
            }

            int numParticlesAlive = particleSystem.GetParticles(particles);

            for (int i = 0; i < numParticlesAlive; i++)
            {
                float initialLifetime = particles[i].startLifetime;
                // Elapsed age of the particle, found as start lifetime minus remaining lifetime.
                float currentLifeTime = Mathf.Abs(initialLifetime - particles[i].remainingLifetime);

                if (currentLifeTime < delay)
                {
                    continue;
                }
                
                // The start point is captured once, on the first frame after the delay. Later
                // frames interpolate from that fixed point instead of from the particle's current
                // position.
                if (currentVelocities[i] == Vector3.zero)
                {
                    currentVelocities[i] = particles[i].position;
                }

                particles[i].velocity = Vector3.zero;
                // Progress is rescaled so 0 means the delay just ended and 1 means the end of
                // life. For example, start lifetime 2, delay 0.5 and age 1 give (1-0.5)/(2-0.5) =
                // 0.33, which the curve then maps to a blend toward TargetPosition. Velocity is
                // zeroed so the system does not move the particle on its own.
                particles[i].position = Vector3.Lerp(currentVelocities[i], TargetPosition, position.Evaluate((currentLifeTime - delay) / (initialLifetime - delay)));
            }

            particleSystem.SetParticles(particles, numParticlesAlive);

            // Each particle lost since last frame counts as one arrival. If 10 were alive before
            // and 7 now, the sound and EndEffect run 3 times.
            if (numParticlesAlive < previousNumParticlesAlive)
            {
                int numParticlesDied = previousNumParticlesAlive - numParticlesAlive;
                for (int i = 0; i < numParticlesDied; i++)
                {
                    Singleton<Sound>.Instance.Play(GainSound);
                    
                    if (Village)
                    {
                        Singleton<HarvestingEffectManager>.Instance.EndEffect(this);
                    }

                    else
                    {
                        Singleton<MojoEffectManager>.Instance.EndEffect(this);
                    }

                }
            }

            previousNumParticlesAlive = numParticlesAlive;

            // Resetting the count here keeps a later reuse of this pooled object from reporting
            // deaths against a stale count.
            if (!particleSystem.IsAlive())
            {
                previousNumParticlesAlive = 0;
                IsActivated = false;
                PoolService.Put(HarvestResource.Prefab, GameObject);
            }
        }
    }
}
