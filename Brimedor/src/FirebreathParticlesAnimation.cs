/*
 * Limits and cleans up a fire-breath particle effect. LateUpdate kills every particle whose x
 * position is beyond the limit x. While the ability given through SetAbility has targets,
 * PausableUpdate resets x and tells any spawned hit effect to stop. OnStopEffect halts emission
 * once and forwards the stop to the hit effect. After that, the object is handed to
 * PoolService.Destroy as soon as no system still has live particles.
 */
using UnityEngine;

public class FirebreathParticlesAnimation : PausableBehaviour 
{

    public ParticleSystem[] Systems;
    public GameObject Hit;

    Ability ability;
    GameObject hit;
    bool terminated;
    /// <summary>
    /// Horizontal cut-off used by LateUpdate. Positive infinity means no particle is removed.
    /// </summary>
    float x = float.PositiveInfinity;

    protected override void PausableUpdate()
    {
        if (ability != null && ability.LastTargets != null && ability.LastTargets.HasTarget)
        {
            bool shownEffect = false;
            x = float.PositiveInfinity;

            Unit unit = ability.LastTargets.Units[ability.LastTargets.UnitCount - 1];

            if (shownEffect)
            {
                if (!hit)
                {
                    hit = (GameObject) PoolService.Instantiate(Hit);
                }
                Vector3 position = new Vector3(x, unit.Position.y);
                position.z = transform.position.z;
                hit.transform.position = position;
            }
            else if (hit)
            {
                hit.BroadcastMessage("OnStopEffect");
            }
        }

        if (terminated)
        {
            bool alive = false;
            // The results are ORed across all systems, so the object is destroyed only after every
            // system has finished.
            for (int i = 0; i < Systems.Length; i++)
            {
                alive |= Systems[i].IsAlive();
            }

            if (!alive)
            {
                PoolService.Destroy(gameObject);
            }
        }
    }

    void LateUpdate () 
	{
	    for (int i = 0; i < Systems.Length; i++)
	    {
	        ParticleSystem particleSystem = Systems[i];
	        // The buffer is sized from the current particle count, so each system is fully read
	        // and written back every frame.
	        ParticleSystem.Particle[] particles = new ParticleSystem.Particle[particleSystem.particleCount];
	        
            particleSystem.GetParticles(particles);

	        for (int j = 0; j < particles.Length; j++)
	        {
	            ParticleSystem.Particle particle = particles[j];
	            if (particle.position.x > x)
	            {
	                // A negative remaining lifetime makes the particle system drop this particle
	                // when the array is written back.
	                particle.remainingLifetime = -1;
	            }
	            // Particle is a struct, so the modified copy must be stored back into the array
	            // before SetParticles.
	            particles[j] = particle;
	        }
	            
	        particleSystem.SetParticles(particles, particles.Length);	
	    }
	}

    void OnStopEffect()
    {
        // This guard makes repeated stop messages no-ops, so emission is stopped and forwarded
        // only once.
        if (terminated)
        {
            return;
        }

        terminated = true;        
        for (int i = 0; i < Systems.Length; i++)
        {
            // Passing false stops only this system, not its children. Particles already emitted
            // keep living until they expire, which the terminated check in PausableUpdate waits
            // for.
            Systems[i].Stop(false);
        }

        if (hit)
        {
            hit.BroadcastMessage("OnStopEffect");
        }
    }

    public void SetAbility(Ability ability)
    {
        this.ability = ability;
    }
}
