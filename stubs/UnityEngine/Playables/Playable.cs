// Stand-in for the Unity engine (Playables: Playable, ScriptPlayable<T>, PlayableGraph): a small tree of nodes
// evaluated at the graph's time.
using System;
using System.Collections.Generic;
using UnityEngine.Timeline;

namespace UnityEngine.Playables
{
    // A node of a graph: the root, a track mixer (track set) or a clip's playable (clip set).
    internal sealed partial class PlayableNode
    {
        public readonly PlayableGraphData graph;
        public readonly PlayableBehaviour behaviour;
        public readonly List<PlayableNode> inputs = new List<PlayableNode>();
        public TrackAsset track;
        public TimelineClip clip;
        public bool playing;

        public PlayableNode(PlayableGraph g, PlayableBehaviour b)
        {
            if (!g.IsValid())
                throw new InvalidOperationException("The PlayableGraph is invalid.");
            graph = g.m_Data;
            behaviour = b;
        }

        // Clip-local time (capped at the clip's end); the graph's time for other nodes.
        public double time
        {
            // Only start and end are used, so clip-in and clip time scale do not shift this,
            // unlike Unity's clip playables.
            get { return clip == null ? graph.time : Math.Min(graph.time, clip.end) - clip.start; }
        }

        // Play/pause by the graph's time, then inputs, then this node's ProcessFrame.
        public void Evaluate(object playerData, FrameData info)
        {
            if (track != null && graph.director != null)
                playerData = graph.director.GetGenericBinding(track);
            bool on = clip == null || (graph.time >= clip.start && graph.time < clip.end);
            if (on != playing)
            {
                playing = on;
                if (behaviour != null)
                {
                    if (on)
                        behaviour.OnBehaviourPlay(new Playable(this), info);
                    else
                        behaviour.OnBehaviourPause(new Playable(this), info);
                }
            }
            if (!on)
                return;
            foreach (var input in inputs)
                input.Evaluate(playerData, info);
            behaviour?.ProcessFrame(new Playable(this), info, playerData);
        }

        public void PauseAll(FrameData info)
        {
            if (playing)
            {
                playing = false;
                behaviour?.OnBehaviourPause(new Playable(this), info);
            }
            foreach (var input in inputs)
                input.PauseAll(info);
        }
    }

    internal sealed partial class PlayableGraphData
    {
        public PlayableDirector director;
        public PlayableNode root;
        public double time;
        public bool valid = true;
        public bool playing;

        public double duration
        {
            get
            {
                var asset = director != null ? director.playableAsset : null;
                return asset != null ? asset.duration : double.PositiveInfinity;
            }
        }

        // A playing graph moves its time by deltaTime (held at 0..duration), then evaluates.
        public void Evaluate(float deltaTime)
        {
            if (playing)
                time = Math.Max(0, Math.Min(time + deltaTime, duration));
            // Every node gets weight 1 here, while in Unity the weight is accumulated down the
            // graph from the mixers' input weights.
            root?.Evaluate(null, new FrameData { deltaTime = playing ? deltaTime : 0, weight = 1 });
        }

        public void Pause()
        {
            playing = false;
            root?.PauseAll(new FrameData { weight = 1 });
        }
    }

    public partial struct PlayableGraph
    {
        internal readonly PlayableGraphData m_Data;

        internal PlayableGraph(PlayableGraphData data)
        {
            m_Data = data;
        }

        public bool IsValid()
        {
            return m_Data != null && m_Data.valid;
        }

        public bool IsPlaying()
        {
            return IsValid() && m_Data.playing;
        }

        public void Evaluate(float deltaTime)
        {
            if (!IsValid())
                throw new InvalidOperationException("The PlayableGraph is invalid.");
            m_Data.Evaluate(deltaTime);
        }
    }

    public partial struct Playable
    {
        internal readonly PlayableNode m_Node;

        internal Playable(PlayableNode node)
        {
            m_Node = node;
        }

        public static Playable Null
        {
            get { return default(Playable); }
        }

        /// <summary>
        /// inputCount is ignored, and the node gets no input slots, unlike Unity, which creates the
        /// playable with that many inputs.
        /// </summary>
        public static Playable Create(PlayableGraph graph, int inputCount = 0)
        {
            return new Playable(new PlayableNode(graph, null));
        }

        public bool IsValid()
        {
            return m_Node != null && m_Node.graph.valid;
        }

        public double GetTime()
        {
            return m_Node.time;
        }

        public double GetDuration()
        {
            return m_Node.clip != null ? m_Node.clip.duration : m_Node.graph.duration;
        }
    }

    public partial struct ScriptPlayable<T> where T : PlayableBehaviour, new()
    {
        readonly PlayableNode m_Node;

        ScriptPlayable(PlayableNode node)
        {
            m_Node = node;
        }

        /// <summary>
        /// inputCount is ignored in both overloads, as in Playable.Create.
        /// </summary>
        public static ScriptPlayable<T> Create(PlayableGraph graph, int inputCount = 0)
        {
            return Create(graph, null, inputCount);
        }

        // The playable gets a copy of template (its fields), as in Unity.
        public static ScriptPlayable<T> Create(PlayableGraph graph, T template, int inputCount = 0)
        {
            var behaviour = template == null ? new T() : (T)template.Clone();
            return new ScriptPlayable<T>(new PlayableNode(graph, behaviour));
        }

        public static implicit operator Playable(ScriptPlayable<T> playable)
        {
            return new Playable(playable.m_Node);
        }

        public static explicit operator ScriptPlayable<T>(Playable playable)
        {
            if (playable.m_Node != null && !(playable.m_Node.behaviour is T))
                throw new InvalidCastException("The playable is not a ScriptPlayable<" + typeof(T).Name + ">.");
            return new ScriptPlayable<T>(playable.m_Node);
        }
    }
}
