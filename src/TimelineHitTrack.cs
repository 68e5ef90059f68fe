/*
 * Builds the mixer for a Timeline track of hit clips bound to a BattleRole, and prepares those
 * clips from the ExportSkill found above the director. The track is rebound to the exporter's def
 * role, each hit gets the def and atk roles, and animation clips are resized to match the
 * animator.
 */
using UnityEngine;
using UnityEngine.Timeline;
using UnityEngine.Playables;

[TrackClipType(typeof(TimelineHitAsset))]
[TrackBindingType(typeof(BattleRole))]
[TrackColor(1, 0, 0)]
public class TimelineHitTrack : TrackAsset
{
    public override Playable CreateTrackMixer(PlayableGraph graph, GameObject go, int inputCount)
    {
        PlayableDirector pd = go.GetComponent<PlayableDirector>();
        BattleRole role = pd.GetGenericBinding(this) as BattleRole;
        ExportSkill exp = go.GetComponentInParent<ExportSkill>();
        ScriptPlayable<TimelineRoleAnimBehaviour> playable = ScriptPlayable<TimelineRoleAnimBehaviour>.Create(graph, inputCount);
        // With no ExportSkill above, the mixer is returned without rebinding or clip setup.
        if (null == exp)
        {
            return playable;
        }
        // The exporter's def role replaces any other bound role.
        if (null != exp.def && role != exp.def)
        {
            pd.SetGenericBinding(this, exp.def);
            role = exp.def;
        }
        if (null != role)
        {
            Animator animator = role.GetComponentInChildren<Animator>();
            foreach (var clip in GetClips())
            {
                TimelineHitAsset hit = clip.asset as TimelineHitAsset;
                if (hit)
                {
                    hit.role = exp.def;
                    hit.atkRole = exp.atk;
                    // A missing skill name takes the first animator parameter's name.
                    if (hit.skillName == null)
                    {
                        foreach (var item in animator.parameters)
                        {
                            hit.skillName = item.name;
                            break;
                        }
                    }
                    AnimationClip animClip = null;
                    // The first controller clip named like the skill is used.
                    foreach (var item in animator.runtimeAnimatorController.animationClips)
                    {
                        if (hit.skillName == item.name)
                        {
                            animClip = item;
                            break;
                        }
                    }
                    if (null != animClip)
                    {
                        // A zero speed counts as 1; a 2 s clip at speed 2 becomes 1 s long.
                        if (hit.playAnim && hit.bulletSpeed == 0)
                        {
                            if (0 == hit.speed)
                            {
                                hit.speed = 1;
                            }
                            clip.duration = animClip.length / hit.speed;
                            clip.displayName = hit.skillName;
                        }
                    }

                }
            }
        }
        return playable;
    }
}
