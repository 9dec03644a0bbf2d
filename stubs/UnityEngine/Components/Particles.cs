// Part of the Unity engine stand-in: UnityEngine.ParticleSystem and the legacy ParticleEmitter/Particle; particles are kept, not simulated.
using System;

namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        private bool m_Playing;
        private bool m_Paused;

        /// <summary>
        /// Playing emits nothing, so this stays 0; Unity's rises as particles are emitted.
        /// </summary>
        public int particleCount { get; private set; }

        public void Play() => Play(true);
        public void Play(bool withChildren) { m_Playing = true; m_Paused = false; }
        public void Stop() => Stop(true);
        public void Stop(bool withChildren) { m_Playing = false; m_Paused = false; }
        public void Pause() => Pause(true);
        public void Pause(bool withChildren) { if (m_Playing) m_Paused = true; }
        public void Clear() => Clear(true);
        public void Clear(bool withChildren) { particleCount = 0; }
    }

    public struct Particle
    {
        public Vector3 position { get; set; }
    }

    public class ParticleEmitter : Component
    {
        private Particle[] m_Particles = new Particle[0];

        public bool emit { get; set; } = true;

        public int particleCount => m_Particles.Length;

        public Particle[] particles
        {
            get => (Particle[])m_Particles.Clone();
            set => m_Particles = value == null ? new Particle[0] : (Particle[])value.Clone();
        }
    }
}
