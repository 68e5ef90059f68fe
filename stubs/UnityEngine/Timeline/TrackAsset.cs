// Stand-in for the Unity engine (Timeline: TrackAsset, TimelineClip, TrackClipType / TrackColor / TrackBindingType).
using System;
using System.Collections.Generic;
using UnityEngine.Playables;

namespace UnityEngine.Timeline
{
    public abstract partial class TrackAsset : PlayableAsset
    {
        [SerializeField] List<TimelineClip> m_Clips = new List<TimelineClip>();

        public IEnumerable<TimelineClip> GetClips()
        {
            return m_Clips;
        }

        public virtual Playable CreateTrackMixer(PlayableGraph graph, GameObject go, int inputCount)
        {
            return Playable.Create(graph, inputCount);
        }

        // A track's playables are made by its timeline.
        public override Playable CreatePlayable(PlayableGraph graph, GameObject go)
        {
            return Playable.Null;
        }

        public override double duration
        {
            get
            {
                double d = 0;
                foreach (var clip in m_Clips)
                    d = Math.Max(d, clip.end);
                return d;
            }
        }

        public override IEnumerable<PlayableBinding> outputs
        {
            get { yield return new PlayableBinding { sourceObject = this, streamName = name }; }
        }

        // Host side: a clip with a new asset of type T, placed after the last clip (5 s unless the asset has a duration).
        public TimelineClip CreateClip<T>() where T : PlayableAsset
        {
            var asset = CreateInstance<T>();
            double d = asset.duration;
            var clip = new TimelineClip
            {
                asset = asset,
                start = this.duration,
                duration = d > 0 && !double.IsInfinity(d) ? d : TimelineClip.kDefaultClipDurationInSeconds,
                displayName = typeof(T).Name
            };
            m_Clips.Add(clip);
            return clip;
        }
    }

    [Serializable]
    public partial class TimelineClip
    {
        public const double kDefaultClipDurationInSeconds = 5;

        [SerializeField] double m_Start;
        [SerializeField] double m_Duration;
        [SerializeField] Object m_Asset;
        [SerializeField] string m_DisplayName;

        internal TimelineClip()
        {
        }

        public double start
        {
            get { return m_Start; }
            set { m_Start = value; }
        }

        public double duration
        {
            get { return m_Duration; }
            set { m_Duration = value; }
        }

        public double end
        {
            get { return m_Start + m_Duration; }
        }

        public string displayName
        {
            get { return m_DisplayName; }
            set { m_DisplayName = value; }
        }

        public Object asset
        {
            get { return m_Asset; }
            set { m_Asset = value; }
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public partial class TrackClipTypeAttribute : Attribute
    {
        public readonly Type inspectedType;

        public TrackClipTypeAttribute(Type clipClass)
        {
            inspectedType = clipClass;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public partial class TrackColorAttribute : Attribute
    {
        public Color color { get; private set; }

        public TrackColorAttribute(float r, float g, float b)
        {
            color = new Color(r, g, b);
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public partial class TrackBindingTypeAttribute : Attribute
    {
        public readonly Type type;

        public TrackBindingTypeAttribute(Type type)
        {
            this.type = type;
        }
    }
}
