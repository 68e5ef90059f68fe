/*
 * Timeline track for shake clips. When it is built under an ExportSkill, it gives every clip the
 * ShakeAnimation and LineAnimation found on the parent of that ExportSkill's camera.
 */
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

[TrackColor(0.5f, 0.5f, 0)]
[TrackClipType(typeof(TimelineShakeAsset))]
public class TimelineShakeTrack : TrackAsset
{
    public override Playable CreateTrackMixer(PlayableGraph graph, GameObject go, int inputCount)
    {
        var timelineSystem = go.GetComponentInParent<ExportSkill>();
        var mix = ScriptPlayable<TimelineShakeBehaviour>.Create(graph, inputCount);

        if (null == timelineSystem)
        {
            return mix;
        }

        var clips = GetClips();

        foreach (var c in clips)
        {
            // The clip-type attribute limits clips to TimelineShakeAsset, and this cast relies on
            // that.
            var p = c.asset as TimelineShakeAsset;
            p.shakeAnim = timelineSystem.camera.transform.parent.GetComponent<ShakeAnimation>();
            p.lineAnim = timelineSystem.camera.transform.parent.GetComponent<LineAnimation>();
        }
        return mix;
    }
}
