/*
 * Timeline clip for a camera shake. CreatePlayable copies the mode, the value and the shake and
 * line animations assigned by the track into a new TimelineShakeBehaviour, and export writes the
 * action name and mode.
 */
using System.Text;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

[System.Serializable]
public class TimelineShakeAsset : TimelineActionBase
{
    /// <summary>
    /// Values 0 and 1 select shake presets in the behaviour; other values play nothing.
    /// </summary>
    public int mode = 0;

    [Range(0.2f, 1f)]
    public float value = 0.5f;

    [HideInInspector]
    public ShakeAnimation shakeAnim;

    [HideInInspector]
    public LineAnimation lineAnim;

    public override Playable CreatePlayable(PlayableGraph graph, GameObject go)
    {
        actionName = "shake";
        var behaviour = new TimelineShakeBehaviour();
        behaviour.value = value;
        behaviour.shakeAnim = shakeAnim;
        behaviour.lineAnim = lineAnim;
        behaviour.mode = mode;
        return ScriptPlayable<TimelineShakeBehaviour>.Create(graph, behaviour);
    }

    public override void export(StringBuilder sb)
    {
        sb.AppendLine(string.Format("    action_name = \"shake\","));
        sb.AppendLine(string.Format("    mode = {0}",mode));
    }
}
