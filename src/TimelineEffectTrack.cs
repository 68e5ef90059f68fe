/*
 * Builds the mixer for effect tracks and, when the director sits under an ExportSkill, wires that
 * preview's roles into each clip.
 */
using UnityEngine;

using UnityEngine.Timeline;
using UnityEngine.Playables;

[TrackClipType(typeof(TimelineEffectAsset))]
[TrackColor(0, 1, 0)]
[TrackBindingType(typeof(BattleRole))]
public class TimelineEffectTrack : TrackAsset {
    public override Playable CreateTrackMixer(PlayableGraph graph, GameObject go, int inputCount) {
        var director = go.GetComponent<PlayableDirector>();
        var role     = director.GetGenericBinding(this) as BattleRole;
        var skill    = go.GetComponentInParent<ExportSkill>();
        var playable = ScriptPlayable<TimelineRoleAnimBehaviour>.Create(graph, inputCount);
        // Without an ExportSkill, the clips keep whatever roles they already hold.
        if (null == skill) {
            return playable;
        }
        // When an attacker is set, a binding to any other role is replaced, so the track points at
        // the attacker.
        if (null != skill.atk && role != skill.atk) {
            director.SetGenericBinding(this, skill.atk);
            role = skill.atk;
        }
        if (null != role) {
            var       clips     = this.GetClips();
            foreach (var item in clips) {
                TimelineEffectAsset ani = item.asset as TimelineEffectAsset;
                if (ani) {
                    if (role) {
                        ani.role = skill.atk;
                    }
                    ani.defRole = skill.def;
                    // The clip is labelled with its first effect's name, and an empty list or a
                    // null first entry leaves the label as it was.
                    if (ani.effect != null && ani.effect.Length > 0) {
                        if (ani.effect[0] != null) {
                            item.displayName = ani.effect[0].name;
                        }
                    }
                }
            }
        }
        return playable;
    }
}
