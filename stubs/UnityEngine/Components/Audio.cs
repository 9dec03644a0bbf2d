// Part of the Unity engine stand-in: UnityEngine.AudioSource and AudioListener; play state is kept on simulated time, no sound.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        private bool m_Playing;
        private bool m_Paused;
        private float m_StartTime;
        private float m_PausedAt;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool mute { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;

        // A non-looping clip stops once its length has played (at the pitch's speed);
        // a clip of unknown length (a placeholder) plays until stopped.
        public bool isPlaying
        {
            get
            {
                if (!m_Playing || m_Paused) return false;
                if (loop || clip == null || clip.length <= 0f) return true;
                float played = (Time.time - m_StartTime) * System.Math.Abs(pitch);
                if (played <= clip.length || Time.time == m_StartTime) return true;
                m_Playing = false;
                return false;
            }
        }

        public float time
        {
            get
            {
                if (!m_Playing) return 0f;
                float t = ((m_Paused ? m_PausedAt : Time.time) - m_StartTime) * System.Math.Abs(pitch);
                if (clip != null && clip.length > 0f) t = loop ? t % clip.length : System.Math.Min(t, clip.length);
                return t;
            }
            set
            {
                float p = pitch == 0f ? 1f : System.Math.Abs(pitch);
                m_StartTime = (m_Paused ? m_PausedAt : Time.time) - value / p;
            }
        }

        public void Play()
        {
            m_Playing = true;
            m_Paused = false;
            m_StartTime = Time.time;
        }

        /// <summary>
        /// The delay is ignored and the clip starts at once; Unity starts it after the given delay.
        /// </summary>
        public void Play(ulong delay) => Play();

        public void Stop() { m_Playing = false; m_Paused = false; }

        public void Pause()
        {
            if (!m_Playing || m_Paused) return;
            m_Paused = true;
            m_PausedAt = Time.time;
        }

        /// <summary>
        /// Does nothing here; Unity plays the clip once on top of the source.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { }
    }

    public class AudioListener : Behaviour
    {
    }
}
