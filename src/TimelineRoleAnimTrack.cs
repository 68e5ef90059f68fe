/*
 * Builds the mixer for attacker animation tracks and, under an ExportSkill, binds the track to the
 * attacker. It gives each clip both roles and fills in a missing skill name from the animator. It
 * then sizes and labels each clip from the matching attack clip.
 */
using UnityEngine;

using UnityEngine.Timeline;
using UnityEngine.Playables;

[TrackClipType(typeof(TimelineRoleAnimAsset))]
[TrackColor(0.4448276f, 0f, 1f)]
[TrackBindingType(typeof(BattleRole))]
public class TimelineRoleAnimTrack : TrackAsset {
    public override Playable CreateTrackMixer(PlayableGraph graph, GameObject go, int inputCount) {
        var director = go.GetComponent<PlayableDirector>();
        var role     = director.GetGenericBinding(this) as BattleRole;
        var skill    = go.GetComponentInParent<ExportSkill>();
        var playable = ScriptPlayable<TimelineRoleAnimBehaviour>.Create(graph, inputCount);
        if (null == skill) {
            return playable;
        }
        // The rebinding runs only when a defender is set and the current binding is not the
        // attacker.
        if (null != skill.def && role != skill.atk) {
            director.SetGenericBinding(this, skill.atk);
            role = skill.atk;
        }
        if (null != role) {
            var anim = role.GetComponentInChildren<Animator>();

            var clips = this.GetClips();
            foreach (var item in clips) {
                TimelineRoleAnimAsset ani = item.asset as TimelineRoleAnimAsset;
                if (ani) {
                    ani.role    = skill.atk;
                    ani.defRole = skill.def;
                    //如果没有设置skill名,取animator的第1个参数名
                    if (ani.skillName == null) {
                        var pars  = anim.parameters;
                        foreach (var par in pars) {
                            // A controller with no parameters leaves the name null.
                            ani.skillName = par.name;
                            break;
                        }
                    }
                    AnimationClip clip = null;
                    //取到真正的技能动作
                    foreach (var item2 in role.heroAnim.attackChips) {
                        if (ani.skillName == item2.name) {
                            clip = item2;
                            break;
                        }
                    }
                    // The duration is the source length over the speed, so a 1.2 s animation at
                    // speed 2 takes 0.6 s on the timeline.
                    if (null != clip) {
                        //運行模式才需要設置自動時長，因為arm64和armv7都是先編譯32位，必須在armv7的時候就出來時長
                        if (Application.isPlaying) item.duration = clip.length / ani.speed;
                        item.displayName = ani.skillName;
                    }
                }
            }
        }
        return playable;
    }
}
