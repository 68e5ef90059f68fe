/*
 * Timeline clip asset for a hit on the target: at build time it copies its animation, bullet and
 * effect settings into a TimelineHitBehaviour, and on export it writes them as Lua fields.
 */
using System;
using UnityEngine;

using UnityEngine.Playables;
using UnityEngine.Timeline;
using System.Globalization;
using System.Text;

/// <summary>
/// 造成伤害特效
/// </summary>
[Serializable]
public class TimelineHitAsset : TimelineActionBase {
    public string  skillName;
    public int     skillIndex  = 1;
    public float   speed       = 1f;
    public bool    playAnim    = true;
    public bool    hitOn       = true;
    public float   hitValue    = 1f;
    public float   bulletSpeed = 0;
    public EffectInfo[] effect;
    public BattleRole   role { set; get; }
    public BattleRole   atkRole { set; get; }

    public override Playable CreatePlayable(PlayableGraph graph, GameObject go) {
        actionName = "hit";
        var behaviour        = new TimelineHitBehaviour();
        // The role held here is passed on as the behaviour's target, and atkRole as the source of
        // the effects.
        behaviour.defRole    = role;
        behaviour.skillName  = skillName;
        behaviour.atkRole    = atkRole;
        behaviour.bulletSpeed= bulletSpeed;
        behaviour.effects    = effect;
        behaviour.playAnim   = playAnim;
        behaviour.hitOn      = hitOn;
        return ScriptPlayable<TimelineHitBehaviour>.Create(graph, behaviour);
    }

    public override void export(StringBuilder sb) {
        sb.AppendLine(string.Format("    action_name = \"hit\","));
        // The animation name and speed are written only when the clip plays a hit animation.
        if (playAnim) {
            sb.AppendLine(string.Format("    name = \"{0}\",", skillName));
            sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "    speed = {0},", speed));
        }
        // The effects block is left out when the list is null or empty, and each non-null entry is
        // written as a bare name string.
        if (null != effect && effect.Length > 0) {
            sb.AppendLine("    effects = {");
            for (int i = 0; i < effect.Length; i++) {
                if (null != effect[i]) {
                    sb.AppendLine(string.Format("         \"{0}\",", effect[i].name));
                }
            }
            sb.AppendLine("     },");
        }
        // skillName must not be null here; an enabled hit display on this animation is logged as
        // an error, and the export still goes on.
        if(skillName.Equals("hitfly_tostand")) {
            if(hitOn) {
                Debug.LogError("hitfly_tostand 受击飘血");
            }
        }
        sb.AppendLine(string.Format("    hit_on = {0},", hitOn ? 1 : 0));
        // hit_value follows only when hit_on is 1.
        if (hitOn) {
            sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "    hit_value = {0},", hitValue));
        }
    }
}
