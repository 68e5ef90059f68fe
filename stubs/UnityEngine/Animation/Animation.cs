// Stand-in for the Unity engine (UnityEngine.Animation, AnimationState, WrapMode, ParticleSystem): legacy animation states
// advance by deltaTime * speed while playing (Once/Default stop at the end); a ParticleSystem keeps its play time in
// scaled time, Simulate adds time and pauses it; no particles are made.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public partial class AnimationState
    {
        internal AnimationState(AnimationClip clip, string name) { this.clip = clip; this.name = name; }
        public AnimationClip clip { get; }
        public string name { get; set; }
        public bool enabled { get; set; }
        public float speed { get; set; } = 1f;
        public float time { get; set; }
        public WrapMode wrapMode { get; set; }
        public float length => clip != null ? clip.length : 0f;
    }

    public partial class Animation : Behaviour, IEnumerable
    {
        [SerializeField] AnimationClip m_Clip;
        [SerializeField] List<AnimationClip> m_Clips = new List<AnimationClip>();
        [SerializeField] List<string> m_ClipNames = new List<string>();
        [SerializeField] bool m_PlayAutomatically = true;
        [SerializeField] WrapMode m_WrapMode;
        List<AnimationState> m_States;

        List<AnimationState> States
        {
            get
            {
                if (m_States == null)
                {
                    m_States = new List<AnimationState>();
                    for (int i = 0; i < m_Clips.Count; i++) m_States.Add(new AnimationState(m_Clips[i], m_ClipNames[i]) { wrapMode = m_Clips[i] != null ? m_Clips[i].wrapMode : WrapMode.Default });
                }
                return m_States;
            }
        }

        public AnimationState this[string name] { get { foreach (var s in States) if (s.name == name) return s; return null; } }
        public IEnumerator GetEnumerator() => States.ToArray().GetEnumerator();
        public void AddClip(AnimationClip clip, string newName)
        {
            if (clip == null) return;
            if (this[newName] != null) RemoveClip(newName);
            m_Clips.Add(clip); m_ClipNames.Add(newName);
            States.Add(new AnimationState(clip, newName) { wrapMode = clip.wrapMode });
        }
        public void RemoveClip(string clipName)
        {
            int i = m_ClipNames.IndexOf(clipName);
            if (i < 0) return;
            m_Clips.RemoveAt(i); m_ClipNames.RemoveAt(i); States.RemoveAll(s => s.name == clipName);
        }

        public bool isPlaying { get { foreach (var s in States) if (s.enabled) return true; return false; } }
        public bool Play() => m_Clip != null && Play(m_Clip.name);
        public bool Play(string animation)
        {
            var st = this[animation];
            if (st == null) return false;
            foreach (var s in States) s.enabled = false;
            st.enabled = true; st.time = 0f;
            return true;
        }

        void OnEnable() { if (m_PlayAutomatically && m_Clip != null && !isPlaying) Play(); }

        void Update()
        {
            foreach (var s in States)
            {
                if (!s.enabled) continue;
                s.time += Time.deltaTime * s.speed;
                var mode = s.wrapMode != WrapMode.Default ? s.wrapMode : m_WrapMode;
                if ((mode == WrapMode.Default || mode == WrapMode.Once) && s.length >= 0f && (s.speed >= 0f ? s.time >= s.length : s.time <= 0f))
                { s.enabled = false; s.time = 0f; }
            }
        }
    }

    public partial class ParticleSystem : Component
    {
        [SerializeField] float m_Duration = 5f;
        [SerializeField] float m_SimulationSpeed = 1f;
        float m_Time;   // simulated time

        public partial struct MainModule
        {
            readonly ParticleSystem m_PS;
            internal MainModule(ParticleSystem ps) { m_PS = ps; }
            public float duration { get => m_PS.m_Duration; set => m_PS.m_Duration = value; }
        }
        public MainModule main => new MainModule(this);

        IEnumerable<ParticleSystem> Systems(bool withChildren) => withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };

        // advances the systems' simulated time by t seconds
        public void Simulate(float t, bool withChildren = true, bool restart = true, bool fixedTimeStep = true)
        {
            // fixedTimeStep is ignored and no particles are made: only the stored time moves and
            // nothing is paused here, whereas Unity simulates particles over the period and leaves
            // the system paused.
            foreach (var p in Systems(withChildren))
            {
                float baseTime = restart ? 0f : p.m_Time;
                p.m_Time = baseTime + t * p.m_SimulationSpeed;
            }
        }
    }
}
