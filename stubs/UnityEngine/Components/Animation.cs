// Part of the Unity engine stand-in: legacy UnityEngine.Animation, AnimationState and Animator; play state is kept, nothing is animated.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }

    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

    public class AnimationState
    {
        internal float startTime;
        internal bool playing;

        public AnimationClip clip { get; internal set; }
        public string name { get; set; }
        public float speed { get; set; } = 1f;
        public float weight { get; set; } = 1f;
        public bool enabled { get; set; }
        public int layer { get; set; }
        public WrapMode wrapMode { get; set; }
        public float length => clip != null ? clip.length : 0f;
        public float time
        {
            get => playing ? (Time.time - startTime) * speed : 0f;
            set => startTime = Time.time - (speed != 0f ? value / speed : value);
        }

        // A clip that doesn't loop stops once its length has played.
        internal bool IsPlaying(WrapMode defaultWrap)
        {
            if (!playing) return false;
            WrapMode w = wrapMode == WrapMode.Default ? defaultWrap : wrapMode;
            if (w == WrapMode.Loop || w == WrapMode.PingPong || w == WrapMode.ClampForever) return true;
            if (length <= 0f) return true;  // a placeholder clip of unknown length plays until stopped
            return Time.time == startTime || System.Math.Abs(time) <= length;
        }
    }

    public class Animation : Behaviour, IEnumerable
    {
        private List<AnimationState> m_States = new List<AnimationState>();
        private int m_StatesFor;  // the states belong to this component; a clone gets its own copies on first use

        private List<AnimationState> States
        {
            get
            {
                if (m_StatesFor != GetInstanceID())
                {
                    var own = new List<AnimationState>();
                    foreach (var s in m_States)
                        own.Add(new AnimationState { clip = s.clip, name = s.name, speed = s.speed, weight = s.weight, layer = s.layer, wrapMode = s.wrapMode });
                    m_States = own;
                    m_StatesFor = GetInstanceID();
                }
                return m_States;
            }
        }

        public AnimationClip clip { get; set; }
        public bool animatePhysics { get; set; }
        public WrapMode wrapMode { get; set; }

        public AnimationState this[string name] => States.Find(s => s.name == name);

        public int GetClipCount() => States.Count;

        public void AddClip(AnimationClip clip, string newName)
        {
            RemoveClip(newName);
            States.Add(new AnimationState { clip = clip, name = newName });
            if (this.clip == null) this.clip = clip;
        }

        public void RemoveClip(string clipName) => States.RemoveAll(s => s.name == clipName);

        public bool IsPlaying(string name) => this[name]?.IsPlaying(wrapMode) ?? false;

        // Play() plays the default clip (its state is made on first use).
        public bool Play()
        {
            if (clip == null) return false;
            var state = States.Find(s => s.clip == clip);
            if (state == null) { state = new AnimationState { clip = clip, name = clip.name }; States.Add(state); }
            return Play(state.name);
        }

        /// <summary>
        /// The mode is ignored; Unity's StopAll stops states on every layer, but here only states
        /// on the same layer as the played one stop.
        /// </summary>
        public bool Play(PlayMode mode) => Play();

        public bool Play(string animation)
        {
            var state = this[animation];
            if (state == null) { Debug.Log("The animation state " + animation + " could not be played because it couldn't be found!"); return false; }
            foreach (var s in States) if (s != state && s.layer == state.layer) { s.playing = false; s.enabled = false; }
            state.playing = true;
            state.enabled = true;
            state.startTime = Time.time;
            return true;
        }

        /// <summary>
        /// Plays at once with no blending; Unity fades the named clip in and the others out over
        /// time.
        /// </summary>
        public void CrossFade(string animation) => Play(animation);

        public void Stop() { foreach (var s in States) { s.playing = false; s.enabled = false; } }

        public IEnumerator GetEnumerator() => States.ToArray().GetEnumerator();
    }

    public class Animator : Behaviour
    {
        public string currentStateName { get; private set; }
        public int currentLayer { get; private set; }
        public float currentNormalizedTime { get; private set; }

        public void Play(string stateName) => Play(stateName, -1, float.NegativeInfinity);

        /// <summary>
        /// Only records the state name, layer and normalized time; nothing is evaluated or
        /// advanced, unlike Unity's state machine.
        /// </summary>
        public void Play(string stateName, int layer, float normalizedTime)
        {
            currentStateName = stateName;
            currentLayer = layer;
            currentNormalizedTime = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime;
        }
    }
}
