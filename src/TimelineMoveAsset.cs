/*
 * Timeline clip describing a move of the camera or the battle roles along a curve. CreatePlayable
 * copies every setting, plus the roles and camera the track assigns, into a new
 * TimelineMoveBehaviour. export writes the same settings as key = value lines: either a target
 * distance or explicit start and end positions, followed by the curve keys.
 */
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.Playables;

[System.Serializable]
public class TimelineMoveAsset : TimelineActionBase
{

    public BattleRole atkRole;
    public BattleRole defRole;

    public Camera camera;

    public AnimationCurve curve;

    public float distance = 1.5f;

    /// <summary>
    /// Read by the behaviour: 0 moves the camera, odd values move the attacker, and values of 2 or
    /// more move the defender, so 3 moves both.
    /// </summary>
    public int mode = 0;

    public Vector3 starPos;

    public Vector3 endPos;

    public bool ignoreBlock;
    public bool moveToTarget;

    public override Playable CreatePlayable(PlayableGraph graph, GameObject go)
    {
        actionName = "move";
        var behaviour = new TimelineMoveBehaviour();
        behaviour.defRole = defRole;
        behaviour.atkRole = atkRole;
        behaviour.camera = camera;
        behaviour.mode = mode;
        behaviour.starPos = starPos;
        behaviour.endPos = endPos;
        behaviour.curve = curve;
        behaviour.ignoreBlock = ignoreBlock;
        behaviour.moveToTarget = moveToTarget;
        behaviour.distance = distance;
        return ScriptPlayable<TimelineMoveBehaviour>.Create(graph,behaviour);
    }

    public override void export(StringBuilder sb)
    {
        sb.AppendLine(string.Format("    action_name = \"move\","));
        sb.AppendLine(string.Format("    mode = {0},", mode));
        sb.AppendLine(string.Format("    ignore_block = {0},", ignoreBlock ? 1 : 0));
        // With moveToTarget set, only the distance is written; otherwise both positions are
        // written, with doubled braces producing literal ones.
        if (moveToTarget)
        {
            sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "    move_target = {0},", distance));
        }
        else
        {
            sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "    start_pos = {{ x = {0},y = {1},z = {2} }},", starPos.x, starPos.y, starPos.z));
            sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "    end_pos = {{ x = {0},y = {1},z = {2} }},", endPos.x, endPos.y, endPos.z));
        }
        sb.AppendLine("    curve = {");
        for (int n = 0; n < curve.keys.Length; n++)
        {
            var key = curve.keys[n];
            // Each key becomes one brace row of time, value, tangents and weights, formatted with
            // the invariant culture.
            sb.AppendLine(System.FormattableString.Invariant($"       {{{key.time},{key.value},{key.inTangent},{key.outTangent},{key.inWeight},{key.outWeight}}},"));
        }
        sb.AppendLine("    },");
    }
}
