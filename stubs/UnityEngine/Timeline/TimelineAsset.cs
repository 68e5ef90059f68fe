// Stand-in for the Unity engine (Timeline: TimelineAsset): tracks in order; its graph is a root playable whose
// inputs are one mixer per track (CreateTrackMixer) whose inputs are one playable per clip (CreatePlayable).
using System;
using System.Collections.Generic;
using UnityEngine.Playables;

namespace UnityEngine.Timeline
{
    public partial class TimelineAsset : PlayableAsset
    {
        [SerializeField] List<TrackAsset> m_Tracks = new List<TrackAsset>();

        // Host side: adds a new track of type T at the end.
        public T CreateTrack<T>(string name) where T : TrackAsset, new()
        {
            var track = CreateInstance<T>();
            track.name = name;
            m_Tracks.Add(track);
            return track;
        }

        // The end of the last clip.
        public override double duration
        {
            get
            {
                double d = 0;
                foreach (var track in m_Tracks)
                    d = Math.Max(d, track.duration);
                return d;
            }
        }

        public override IEnumerable<PlayableBinding> outputs
        {
            get
            {
                foreach (var track in m_Tracks)
                    foreach (var output in track.outputs)
                        yield return output;
            }
        }

        public override Playable CreatePlayable(PlayableGraph graph, GameObject go)
        {
            var root = Playable.Create(graph, m_Tracks.Count);
            foreach (var track in m_Tracks)
            {
                var clips = new List<TimelineClip>(track.GetClips());
                var mixer = track.CreateTrackMixer(graph, go, clips.Count);
                if (!mixer.IsValid())
                    mixer = Playable.Create(graph, clips.Count);
                mixer.m_Node.track = track;
                root.m_Node.inputs.Add(mixer.m_Node);
                foreach (var clip in clips)
                {
                    var asset = clip.asset as PlayableAsset;
                    var playable = asset != null ? asset.CreatePlayable(graph, go) : Playable.Null;
                    if (!playable.IsValid())
                        continue;
                    playable.m_Node.clip = clip;
                    mixer.m_Node.inputs.Add(playable.m_Node);
                }
            }
            return root;
        }
    }
}
