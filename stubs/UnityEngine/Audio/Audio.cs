// Stand-in for the Unity engine (UnityEngine.AudioClip, AudioSource, AudioListener): no sound; a source "plays" for its
// clip's length (over |pitch|) in scaled time unless it loops; playedClips records every Play and PlayOneShot for hosts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class AudioClip : Object
    {
        AudioClip() { }
        public float length => frequency > 0 ? (float)samples / frequency : 0f;
        public int samples { get; private set; }
        public int channels { get; private set; }
        public int frequency { get; private set; }

        /// <summary>
        /// The stream argument is ignored here; Unity uses it to create a streamed clip.
        /// </summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
            => new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
    }

    public partial class AudioSource : Behaviour
    {
        readonly List<KeyValuePair<AudioClip, float>> m_OneShots = new List<KeyValuePair<AudioClip, float>>(); // clip, start
        readonly List<AudioClip> m_Played = new List<AudioClip>();
        bool m_Playing;
        float m_Start;
        [SerializeField] float m_Volume = 1f, m_Pitch = 1f;

        public AudioClip clip { get; set; }
        public float volume { get => m_Volume; set => m_Volume = Mathf.Clamp01(value); }
        public float pitch { get => m_Pitch; set => m_Pitch = value; }
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public IReadOnlyList<AudioClip> playedClips => m_Played;   // host-readable history

        float Length(AudioClip c) => c == null ? 0f : m_Pitch == 0f ? float.PositiveInfinity : c.length / Mathf.Abs(m_Pitch);

        public bool isPlaying
        {
            get
            {
                if (m_Playing && clip != null && (loop || Time.time - m_Start < Length(clip))) return true;
                foreach (var o in m_OneShots) if (Time.time - o.Value < Length(o.Key)) return true;
                return false;
            }
        }

        public void Play()
        {
            m_Playing = clip != null;
            m_Start = Time.time;
            if (clip != null) m_Played.Add(clip);
        }
        public void Stop() { m_Playing = false; m_OneShots.Clear(); }
        public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);
        /// <summary>
        /// volumeScale is ignored here, so the one-shot only joins the history; in Unity it scales
        /// that one-shot's volume against the source's volume.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip == null) return;
            m_OneShots.RemoveAll(o => Time.time - o.Value >= Length(o.Key));
            m_OneShots.Add(new KeyValuePair<AudioClip, float>(clip, Time.time));
            m_Played.Add(clip);
        }

        void OnEnable() { if (playOnAwake && clip != null && !m_Playing) Play(); }
        void OnDisable() { Stop(); }
    }

    public partial class AudioListener : Behaviour
    {
        public static bool pause { get; set; }
        public static float volume { get; set; } = 1f;
        internal static void ResetAll() { pause = false; volume = 1f; }
    }
}
