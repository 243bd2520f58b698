// Stand-in for UnityEngine.ParticleSystem and its parts, plain: a blank system emits nothing, so it
// is never alive and has no particles; its settings are kept.
namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        public float duration { get; set; }
        public float startLifetime { get; set; }
        public float startSize { get; set; }
        public int maxParticles { get; set; } = 1000;
        /// <summary>
        /// Always 0 in this stub, unlike Unity, which counts the particles currently alive.
        /// </summary>
        public int particleCount { get { return 0; } }
        /// <summary>
        /// Each read gives a fresh module that is not tied to the system, so setting enabled
        /// changes nothing, unlike Unity, whose modules act on the system.
        /// </summary>
        public EmissionModule emission { get { return new EmissionModule(); } }
        public MainModule main { get { return new MainModule(this); } }

        public void Play()
        {
        }

        public void Play(bool withChildren)
        {
        }

        public void Stop()
        {
        }

        public void Stop(bool withChildren)
        {
        }

        public void Clear()
        {
        }

        public void Simulate(float t, bool withChildren, bool restart)
        {
        }

        public bool IsAlive() { return false; }

        public int GetParticles(Particle[] particles) { return 0; }

        public void SetParticles(Particle[] particles, int size)
        {
        }

        public struct Particle
        {
            public Vector3 position { get; set; }
            public Vector3 velocity { get; set; }
            public float remainingLifetime { get; set; }
            public float startLifetime { get; set; }
        }

        public struct EmissionModule
        {
            public bool enabled { get; set; }
        }

        public struct MainModule
        {
            private readonly ParticleSystem system;

            internal MainModule(ParticleSystem system)
            {
                this.system = system;
            }

            public float duration { get { return system.duration; } }
            public MinMaxGradient startColor { get; set; }
        }

        public struct MinMaxGradient
        {
            public Color color { get; set; }

            public static implicit operator MinMaxGradient(Color color) { return new MinMaxGradient { color = color }; }
        }
    }

    public sealed class ParticleSystemRenderer : Renderer
    {
    }
}
