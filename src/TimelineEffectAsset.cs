/*
 * Timeline clip asset for playing effects: when the graph is built it hands its roles, effect list
 * and mirror flags to a new TimelineEffectBehaviour, and on export it writes the same list as a
 * Lua effects table.
 */
using System;
using UnityEngine;

using UnityEngine.Playables;
using UnityEngine.Timeline;
using System.Text;

/// <summary>
/// 特效轨道
/// </summary>
[Serializable]
public class TimelineEffectAsset : TimelineActionBase {
    public EffectInfo[] effect;
    public bool[]       isMirrors;
    public BattleRole   role { set; get; }
    public BattleRole   defRole { set; get; }

    public override Playable CreatePlayable(PlayableGraph graph, GameObject go) {
        actionName = "effect";
        var behaviour       = new TimelineEffectBehaviour();
        behaviour.role      = role;
        behaviour.defRole   = defRole;
        behaviour.effects   = effect;
        behaviour.isMirrors = isMirrors;
        return ScriptPlayable<TimelineEffectBehaviour>.Create(graph, behaviour);
    }

    public override void export(StringBuilder sb) {
        sb.AppendLine(string.Format("    action_name = \"effect\","));
        sb.AppendLine("    effects = {");
        for (int i = 0; i < effect.Length; i++) {
            // Null entries in the effect list are skipped and write nothing.
            if (null != effect[i]) {
                bool mirror = false;
                // isMirrors is read as a parallel array, and a missing entry counts as not
                // mirrored, so with two effects and one flag the second writes mirror = 0.
                if (isMirrors.Length > i && isMirrors[i])
                    mirror = true;
                sb.AppendLine("        {");
                sb.AppendLine(string.Format("            name = \"{0}\",", effect[i].name));
                sb.AppendLine(string.Format("            mirror = {0},", mirror ? 1 : 0));
                sb.AppendLine("        },");
            }
        }
        sb.AppendLine("     },");
    }
}
