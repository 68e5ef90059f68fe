/*
 * Timeline clip asset for the attacker's skill animation: in play mode it first puts both roles
 * back at the positions ExportSkill recorded, then hands the role, skill name and speed to a
 * TimelineRoleAnimBehaviour.
 */
using System;
using UnityEngine;

using UnityEngine.Playables;
using UnityEngine.Timeline;
using System.Text;

/// <summary>
/// 角色动作
/// </summary>
[Serializable]
public class TimelineRoleAnimAsset : TimelineActionBase {
    public string skillName;
    public int    skillIndex = 1;
    public float speed = 1;
    public BattleRole role { set; get; }
    public BattleRole defRole { set; get; }
    public override Playable CreatePlayable(PlayableGraph graph, GameObject go) {
        if (Application.isPlaying) {
            ExportSkill  skill = go.GetComponent<ExportSkill>();
            //不在死亡模式下动作前还原位置
            if (null != skill && skill.atkStartPos.x != 0) {
                role.transform.position    = skill.atkStartPos;
                defRole.transform.position = skill.defStartPos;
            }
        }
        actionName = "anim";
        var behaviour    = new TimelineRoleAnimBehaviour();
        behaviour.role      = role;
        behaviour.skillName = skillName;
        behaviour.speed     = speed;
        return ScriptPlayable<TimelineRoleAnimBehaviour>.Create(graph, behaviour);
    }

    public override void export(StringBuilder sb) {
        sb.AppendLine(string.Format("    action_name = \"anim\","));
        sb.AppendLine(string.Format("    name = \"{0}\",", skillName));
    }
}
