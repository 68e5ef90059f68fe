/*
 * Timeline clip for a time-scale action whose export turns a frame count into a duration; its
 * playable behaviour is empty.
 */
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.Playables;

[System.Serializable]
public class TimelineTScaleAsset : TimelineActionBase
{
    public int frame = 1;

    public override Playable CreatePlayable(PlayableGraph graph, GameObject go)
    {
        actionName = "time_scale";
        return ScriptPlayable<TimelineTScaleBehaviour>.Create(graph, new TimelineTScaleBehaviour());
    }

    public override void export(StringBuilder sb)
    {
        sb.AppendLine(string.Format("    action_name = \"time_scale\","));
        // The duration is frame times 0.0166666675, e.g. 3 frames give about 0.05.
        sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "    duration_time = {0},", 0.0166666675f * frame));
    }
}
