/*
 * Drives the role's animator by hand, so the pose follows the clip's local time instead of playing
 * freely.
 */
using UnityEngine;
using UnityEngine.Playables;

public class TimelineRoleAnimBehaviour : PlayableBehaviour {
    public BattleRole     role;
    public MapRoleActionType type;
    public string[]       defNames;
    public string         skillName;
    public float          speed = 1; //动作时的速度，入伤害时机

    public override void OnBehaviourPlay(Playable playable, FrameData info) {
        if (null == role)
            return;
        // ResetAttackChip receives the clip's skill name each time the clip starts.
        role.heroAnim.ResetAttackChip(skillName);
    }

    public override void OnBehaviourPause(Playable playable, FrameData info) {
        if (null == role) return;
    }

    public override void ProcessFrame(Playable playable, FrameData info, object playerData) {
        if (null == role) return;
        if (skillName == null)
            return;
        role.heroAnim.animator.speed = 0;
        // The state played is always "attack", whatever skillName holds; normalized time is time
        // over duration, so 0.3 s into a 0.6 s clip shows the halfway pose.
        role.heroAnim.animator.Play("attack", 0, (float)(playable.GetTime() / playable.GetDuration()));
    }

    public void attack() {
    }
}
