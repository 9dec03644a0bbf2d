// Part of the Unity engine stand-in: UnityEngine.ParticleSystem and the legacy ParticleEmitter/Particle; particles are kept, not simulated.
using System;

namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        private bool m_Playing;
        private bool m_Paused;

        public bool playOnAwake { get; set; } = true;
        public bool loop { get; set; } = true;
        public float duration { get; set; } = 5f;
        public float startDelay { get; set; }
        public float playbackSpeed { get; set; } = 1f;
        public int particleCount { get; private set; }
        public bool isPlaying => m_Playing && !m_Paused;
        public bool isPaused => m_Paused;
        public bool isStopped => !m_Playing;

        public void Play() => Play(true);
        public void Play(bool withChildren) { m_Playing = true; m_Paused = false; }
        public void Stop() => Stop(true);
        public void Stop(bool withChildren) { m_Playing = false; m_Paused = false; }
        public void Pause() => Pause(true);
        public void Pause(bool withChildren) { if (m_Playing) m_Paused = true; }
        public void Clear() => Clear(true);
        public void Clear(bool withChildren) { particleCount = 0; }
        public void Emit(int count) { particleCount += Math.Max(0, count); }
    }

    public struct Particle
    {
        public Vector3 position { get; set; }
        public Vector3 velocity { get; set; }
        public float energy { get; set; }
        public float startEnergy { get; set; }
        public float size { get; set; }
        public float rotation { get; set; }
        public float angularVelocity { get; set; }
        public Color color { get; set; }
    }

    public class ParticleEmitter : Component
    {
        private Particle[] m_Particles = new Particle[0];

        public bool enabled { get; set; } = true;
        public bool emit { get; set; } = true;
        public bool useWorldSpace { get; set; } = true;
        public float minSize { get; set; } = 0.1f;
        public float maxSize { get; set; } = 0.1f;
        public float minEnergy { get; set; } = 3f;
        public float maxEnergy { get; set; } = 3f;
        public float minEmission { get; set; } = 50f;
        public float maxEmission { get; set; } = 50f;
        public Vector3 worldVelocity { get; set; }
        public Vector3 localVelocity { get; set; }

        public int particleCount => m_Particles.Length;

        public Particle[] particles
        {
            get => (Particle[])m_Particles.Clone();
            set => m_Particles = value == null ? new Particle[0] : (Particle[])value.Clone();
        }

        public void Emit() => Emit((int)Math.Round(Random.Range(minEmission, maxEmission)));

        // New particles start at the emitter's position, with its velocities and energy range.
        public void Emit(int count)
        {
            if (count <= 0) return;
            int old = m_Particles.Length;
            Array.Resize(ref m_Particles, old + count);
            Vector3 origin = transform != null && useWorldSpace ? transform.position : Vector3.zero;
            for (int i = old; i < m_Particles.Length; i++)
            {
                float e = Random.Range(minEnergy, maxEnergy);
                m_Particles[i] = new Particle
                {
                    position = origin, velocity = worldVelocity + localVelocity, energy = e, startEnergy = e,
                    size = Random.Range(minSize, maxSize), color = Color.white,
                };
            }
        }

        public void ClearParticles() => m_Particles = new Particle[0];
    }
}
