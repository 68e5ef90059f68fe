// Stand-in for the Unity engine (Playables: PlayableAsset, PlayableBinding, PlayableBehaviour, FrameData).
using System;
using System.Collections.Generic;

namespace UnityEngine.Playables
{
    // An asset that makes the playables of a graph.
    public abstract partial class PlayableAsset : ScriptableObject
    {
        public abstract Playable CreatePlayable(PlayableGraph graph, GameObject owner);

        public virtual double duration
        {
            get { return double.PositiveInfinity; }
        }

        public virtual IEnumerable<PlayableBinding> outputs
        {
            get { return Array.Empty<PlayableBinding>(); }
        }
    }

    // One output of an asset: a timeline gives one per track (sourceObject = the track).
    public partial struct PlayableBinding
    {
        public Object sourceObject { get; set; }
        public string streamName { get; set; }
    }

    // Script callbacks of a playable. Only the virtual methods are called (as Unity does).
    public abstract partial class PlayableBehaviour : ICloneable
    {
        public virtual void OnBehaviourPlay(Playable playable, FrameData info) { }

        public virtual void OnBehaviourPause(Playable playable, FrameData info) { }

        public virtual void ProcessFrame(Playable playable, FrameData info, object playerData) { }

        // ScriptPlayable<T>.Create(graph, template) plays a copy made here.
        public virtual object Clone()
        {
            return MemberwiseClone();
        }
    }

    public partial struct FrameData
    {
        public float deltaTime { get; internal set; }
        public float weight { get; internal set; }
    }
}
