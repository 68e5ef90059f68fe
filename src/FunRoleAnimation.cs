/*
 * Scales the playback speed of every Animation state under the object and steps its particle
 * systems by hand at the same scale, also in edit mode. GetAnimTime reports the scaled length of
 * one clip.
 */
using SLua;
using UnityEngine;

[ExecuteInEditMode]
[CustomLuaClass]
public class FunRoleAnimation : MonoBehaviour
{
    public Animation anim;
    public float funBoardAnimSpeedScale=1;
    ParticleSystem[] pss;

    void OnEnable()
    {
        AnimationState state = anim["ymhdz01"];

        pss = GetComponentsInChildren<ParticleSystem>();

        Animation[] anims = GetComponentsInChildren<Animation>();
        foreach (var e in anims)
        {
            foreach (AnimationState s in e)
            {
                // Applied only on enable, so later scale changes affect particles but not
                // animations until the object is re-enabled.
                s.speed = funBoardAnimSpeedScale;
            }
        }
    }

    void Update()
    {
        if(pss == null)
            return;

        for (int i = 0; i < pss.Length; i++)
        {
            // Advances each system from its current state by the scaled frame time instead of
            // restarting it.
            pss[i].Simulate(Time.deltaTime * funBoardAnimSpeedScale, false, false);
        }
    }

    public float GetAnimTime()
    {
        var state = anim["ymhdz01"];
        if (state == null || state.clip == null)
            return 0;

        // A clip 2 seconds long at scale 0.5 takes 4 seconds. A missing clip gives 0.
        return state.length / funBoardAnimSpeedScale;
    }
}
