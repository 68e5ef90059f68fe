/*
 * Timeline track for motion blur clips. When it is built under an ExportSkill, it gives every clip
 * the MotionBlur on that ExportSkill's camera; otherwise the clips keep whatever blur they already
 * had.
 */
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

[TrackColor(0.5f, 0.5f, 0.5f)]
[TrackClipType(typeof(TimelineMotionBlurAsset))]
public class TimelineMotionBlurTrack : TrackAsset
{
    public override Playable CreateTrackMixer(PlayableGraph graph, GameObject go, int inputCount)
    {
        var timelineSystem = go.GetComponentInParent<ExportSkill>();

        // The mixer is a default behaviour with no blur assigned, so it changes nothing itself.
        var mix = ScriptPlayable<TimelineMotionBlurBehaviour>.Create(graph, inputCount);

        if (null == timelineSystem)
        {
            return mix;
        }

        var clips = GetClips();

        foreach(var c in clips)
        {
            var p = c.asset as TimelineMotionBlurAsset;
            p.blur = timelineSystem.camera.transform.GetComponent<UnityStandardAssets.ImageEffects.MotionBlur>();
        }
        return mix;
    }
}
