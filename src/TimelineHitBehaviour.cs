/*
 * Poses the target's hit animation to match the clip's local time and fires the hit effects once
 * per play, waiting first for a projectile to cross the gap when a bullet speed is set.
 */
using System;
using UnityEngine;
using UnityEngine.Playables;

public class TimelineHitBehaviour : PlayableBehaviour {
    public BattleRole   defRole;
    public BattleRole   atkRole;
    public string       skillName;
    public float        bulletSpeed = 1;
    public bool         playAnim;
    public bool         hitOn = true;
    public EffectInfo[] effects;
    float         atkStartPos, defStartPos;
    bool          isPlay;
    float         delayTime;

    public override void OnBehaviourPlay(Playable playable, FrameData info) {
        if (null == defRole)
            return;
        // Clearing isPlay lets the effects fire again each time the clip starts.
        isPlay = false;
        if (null != atkRole) {
            atkStartPos = atkRole.transform.position.x;
        }
        if (null != defRole) {
            defStartPos = defRole.transform.position.x;
        }
        if (bulletSpeed > 0) {
            // The delay is the horizontal gap divided by the bullet speed: an attacker at x 0, a
            // target at x 6 and a speed of 12 give 0.5 s.
            this.delayTime = Math.Abs(atkStartPos - defStartPos) / bulletSpeed;
        }
    }

    public override void OnBehaviourPause(Playable playable, FrameData info) {
        if (null == defRole) return;
    }

    public override void ProcessFrame(Playable playable, FrameData info, object playerData) {
        if (null == defRole || skillName == null || !playAnim) {
            return;
        }

        if (bulletSpeed > 0) {
            if (playable.GetTime() >= this.delayTime) {
                // Animator speed 0 together with Play at a normalized time lets the timeline set
                // the pose; the span after the delay maps to 0..1, so a 1.5 s clip with a 0.5 s
                // delay gives 0.5 at time 1.0.
                defRole.heroAnim.animator.speed = 0;
                defRole.heroAnim.animator.Play(skillName, 0, (float)((playable.GetTime() - this.delayTime) / (playable.GetDuration() - this.delayTime)));
                if (Application.isPlaying && !isPlay) {
                    EffectManager.Instance.PlayEffects(this.effects, atkRole, defRole);
                }
                isPlay = true;
            }
        } else {
            if (Application.isPlaying && !isPlay) {
                // isPlay limits the effects to the first processed frame, and only in play mode,
                // while the pose keeps updating every frame.
                EffectManager.Instance.PlayEffects(this.effects, atkRole, defRole);
            }
            isPlay = true;
            defRole.heroAnim.animator.speed = 0;
            defRole.heroAnim.animator.Play(skillName, 0, (float)(playable.GetTime() / playable.GetDuration()));
        }
    }

    public void attack() {
    }
}
