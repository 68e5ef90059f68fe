/*
 * Drives an Animator by trigger names and lets Lua swap the clip used by the attack state at run
 * time. Awake wraps the animator's controller in an AnimatorOverrideController and indexes
 * attackChips by clip name. Attack or PlayAttackChip replaces the clip bound to attack01 and fires
 * the attack trigger. PlayName records the trigger hash so that GetCurrentTime can report elapsed
 * seconds in that state.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class RoleAnimation : MonoBehaviour
{
    public Animator animator;
    public AnimationClip[] attackChips;
    protected AnimatorOverrideController animatorOverrideController;
    Dictionary<string, int> chipNames;

    void Awake()
    {
        // Without an animator and controller, neither the override nor the name index is built;
        // PlayAttackChip and the string ResetAttackChip then return early.
        if (null == animator || null == animator.runtimeAnimatorController)
        {
            return;
        }
        chipNames = new Dictionary<string, int>(attackChips.Length);
        for (var n = 0; n < attackChips.Length; n++)
        {
            // Duplicate clip names make Add throw.
            chipNames.Add(attackChips[n].name, n);
        }
        if (null == animator)
        {
            return;
        }
        animatorOverrideController = new AnimatorOverrideController(animator.runtimeAnimatorController);
        // Running on the override lets assignments to attack01 change the played clip without
        // editing the shared controller asset.
        animator.runtimeAnimatorController = animatorOverrideController;
    }

    void Start()
    {
    }

    // 回到待机动作
    public void SetRelaxStand()
    {
        animator.SetBool("relax_stand", true);
        PlayName("stand", 1f);
    }

    public void SetNormalStand()
    {
    }
    string lastTrigger;
    int curAnimationHash;
    public void PlayName(string name, float speed = 1f)
    {
        if (null != lastTrigger)
        {
            // 若不取消代码强制设置触发两次相同动作只会执行一次动作
            animator.ResetTrigger(lastTrigger);
        }
        lastTrigger = name;

        // Matches a state in GetCurrentTime only when that state's short name equals the trigger
        // name.
        curAnimationHash = Animator.StringToHash(name);

        animator.speed = speed;
        animator.SetTrigger(name);
    }

    // 攻击
    public void Attack(string name)
    {
        // An unknown name throws KeyNotFoundException.
        PlayAttackChip(attackChips[chipNames[name]]);
    }

    // 播放攻击chip
    public void PlayAttackChip(AnimationClip chip)
    {
        if (null == animatorOverrideController)
        {
            return;
        }
        animatorOverrideController["attack01"] = chip;
        PlayName("attack");
    }

    // 重置攻击chip
    public void ResetAttackChip(AnimationClip chip)
    {
        animatorOverrideController["attack01"] = chip;
    }

    public void ResetAttackChip(string name)
    {
        if (null == chipNames || !chipNames.ContainsKey(name))
        {
            return;
        }
        var chip = attackChips[chipNames[name]];
        if (null == animatorOverrideController)
        {
            return;
        }
        animatorOverrideController["attack01"] = chip;
    }

    public float GetCurrentTime()
    {
        var state = animator.GetCurrentAnimatorStateInfo(0);
        var nextState = animator.GetNextAnimatorStateInfo(0);
        // During a transition the triggered state is in nextState; for example, normalizedTime 0.5
        // of a 2 s clip gives 1 s. When neither state matches, the result is 0.
        if (curAnimationHash == state.shortNameHash)
        {
            return state.normalizedTime * state.length;
        }
        else if (curAnimationHash == nextState.shortNameHash)
        {
            return nextState.normalizedTime * nextState.length;
        }
        return 0f;
    }

    public void Pause()
    {
        // Speed 0 freezes the animator; Play restores 1, not any speed passed to PlayName.
        animator.speed = 0;
    }

    public void Play()
    {
        animator.speed = 1;
    }
}
