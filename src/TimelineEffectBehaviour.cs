/*
 * Plays a clip's effects once when the clip starts, in play mode only, through EffectManager
 * between the attacker and the defender.
 */
using UnityEngine;
using UnityEngine.Playables;

public class TimelineEffectBehaviour : PlayableBehaviour {
    public BattleRole role;
    public BattleRole defRole;
    public EffectInfo[] effects;
    public bool[] isMirrors;

    public override void OnBehaviourPlay(Playable playable, FrameData info) {
        if (!Application.isPlaying)
            return;
        for (int i = 0; i < effects.Length; i++) {
            if (null != effects[i]) {
                // The variant named with an _m suffix is used only when the effect's flag is set
                // and the attacking role reports IsMirror.
                if (isMirrors != null && isMirrors.Length > i && isMirrors[i] && role.IsMirror()) {
                    EffectManager.Instance.PlayByName(effects[i].name + "_m", role, defRole);
                } else {
                    EffectManager.Instance.PlayByName(effects[i].name, role, defRole);
                }
            }
        }
    }

    public override void OnBehaviourPause(Playable playable, FrameData info) {
    }

    public void attack() {
    }
}
