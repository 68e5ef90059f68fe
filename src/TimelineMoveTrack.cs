/*
 * Timeline track for move clips. When it is built under an ExportSkill, it gives every clip that
 * ExportSkill's attacker, defender and camera, which CreatePlayable then copies into each
 * behaviour.
 */
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

[TrackColor(1, 1, 0)]
[TrackClipType(typeof(TimelineMoveAsset))]
public class TimelineMoveTrack : TrackAsset
{
    public override Playable CreateTrackMixer(PlayableGraph graph, GameObject go, int inputCount)
    {
        var timelineSystem = go.GetComponentInParent<ExportSkill>();

        var mix = ScriptPlayable<TimelineRoleAnimBehaviour>.Create(graph, inputCount);

        if (null == timelineSystem)
        {
            return mix;
        }

        var clips = GetClips();

        foreach (var c in clips)
        {
            // The clip-type attribute limits clips to TimelineMoveAsset, and this cast relies on
            // that.
            var p = c.asset as TimelineMoveAsset;
            p.atkRole = timelineSystem.atk;
            p.defRole = timelineSystem.def;
            p.camera = timelineSystem.camera;
        }
        return mix;
    }
}
