/*
 * Timeline track for time-scale clips; its mixer is an empty behaviour, and unlike the other
 * tracks it binds nothing to its clips.
 */
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

[TrackColor(1, 0.5f, 0)]
[TrackClipType(typeof(TimelineTScaleAsset))]
public class TimelineTScaleTrack : TrackAsset
{
    public override Playable CreateTrackMixer(PlayableGraph graph, GameObject go, int inputCount)
    {
        return ScriptPlayable<TimelineTScaleBehaviour>.Create(graph, inputCount);
    }
}
