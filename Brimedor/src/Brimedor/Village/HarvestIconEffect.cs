/*
 * Runs a short burst on a resource icon and ends it once the particle system's duration has
 * elapsed. Setting IsActivated starts the timer and plays the system. Update accumulates frame
 * time and, at or past the duration, stops the system and hands this object to the village or mojo
 * manager's EndEffect.
 */
using System;
using Brimedor;
using JetBrains.Annotations;
using UnityEngine;

namespace Brimedor.Village
{
    public class HarvestIconEffect : BehaviourExt
    {
        [SerializeField]
        private GameObject prefab;

        [SerializeField]
        private ParticleSystem system;

        public GameObject Prefab { get { return prefab; } }

        public bool Village { get; set; }

        /// <summary>
        /// True sets the timer to 0, so counting begins. False sets it to -1, so Update stops
        /// counting. The setter calls Play whatever the value.
        /// </summary>
        public bool IsActivated { get { return isActivated; } 
            
            set
            {
                isActivated = value;
                timeStarted = value ? 0 : -1;

                system.Play();
            } 
        }

        private float duration;

        [NonSerialized]
        private bool isActivated;

        private float timeStarted = -1;

        public void Awake()
        {
            duration = system.duration;
        }

        [UsedImplicitly]
        public void Update()
        {
            if (!IsActivated)
            {
                return;
            }

            if (timeStarted < 0)
            {
                return;
            }

            // The timer counts up from 0. With a duration of 2, the stop branch is reached on the
            // first frame where the total frame time is at least 2 seconds.
            timeStarted += Time.deltaTime;
            
            if (timeStarted >= duration)
            {
                system.Stop();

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
    }
}
