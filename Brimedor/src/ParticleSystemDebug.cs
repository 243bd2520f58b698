/*
 * Each LateUpdate, removes from every listed particle system the particles whose x position
 * exceeds Block's x, by giving them negative remaining lifetime and writing the array back.
 */
using UnityEngine;

public class ParticleSystemDebug : MonoBehaviour {
    public ParticleSystem[] Systems;
    public Transform Block;

    private void LateUpdate() {
        foreach (var system in Systems) {
            var particles = new ParticleSystem.Particle[system.particleCount];
            system.GetParticles(particles);
            for (int i = 0; i < particles.Length; i++)
            {
                var particle = particles[i];
                if (particle.position.x > Block.position.x)
                    particle.remainingLifetime = -1;
                // Particle is a struct, so the modified copy must be stored back before
                // SetParticles.
                particles[i] = particle;
            }
            system.SetParticles(particles, particles.Length);
        }
    }

    private void Reset() {
        Systems = GetComponentsInChildren<ParticleSystem>();
    }
}
