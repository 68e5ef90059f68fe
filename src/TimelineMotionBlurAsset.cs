/*
 * Timeline clip that sets a motion blur amount. CreatePlayable copies its value and the blur
 * component assigned by the track into a new behaviour, and export writes the action name and
 * value as key = value lines.
 */
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;
using UnityStandardAssets.ImageEffects;

[System.Serializable]
public class TimelineMotionBlurAsset : TimelineActionBase
{

    [Range(0.2f, 1f)]
    public float value = 0.5f;

    [HideInInspector]
    public MotionBlur blur;

    public override Playable CreatePlayable(PlayableGraph graph, GameObject go)
    {
        actionName = "motion_blur";
        var behaviour = new TimelineMotionBlurBehaviour();
        behaviour.value = value;
        behaviour.blur = blur;
        return ScriptPlayable<TimelineMotionBlurBehaviour>.Create(graph, behaviour);
    }

    public override void export(StringBuilder sb)
    {
        sb.AppendLine(string.Format("    action_name = \"motion_blur\","));
        // Invariant culture keeps the decimal point, e.g. 0.5 rather than 0,5.
        sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "    value = {0}",value));
    }
}
