// Battle role: a role as its prefab holds it (EffectTests.Role), BattleManager, CatRole.
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;
using Xunit;

public class BattleRoleTests : World
{
    BattleRole role;
    RoleAnimation anim;
    Animator animator;
    Renderer body;

    /// <summary>
    /// Each test starts from a fresh role built the way its prefab holds it, with the body carrying
    /// the Animator, the RoleAnimation and the renderer.
    /// </summary>
    public BattleRoleTests()
    {
        role = EffectTests.Role(null, "role", 0, 0);
        anim = role.heroAnim;
        animator = anim.animator;
        body = role.BipRoot.GetComponent<Renderer>();
    }

    /// <summary>
    /// Puts an EffectInfo with one child under the role's animation body and plays it with
    /// autoDestory off. It returns that child, whose activeSelf shows whether the effect is
    /// currently paused.
    /// </summary>
    GameObject Effect(bool attack = false)
    {
        var fx = new GameObject("fx");
        fx.transform.SetParent(anim.transform);
        new GameObject("spark").transform.SetParent(fx.transform);
        var info = fx.AddComponent<EffectInfo>();
        info.autoDestory = false;
        info.isAtkEffect = attack;
        info.Play();
        Frames(1);
        return fx.transform.GetChild(0).gameObject;
    }

    [Fact]
    public void BattleRole_FacesMirrorsAndMovesTheBodyEachBattleFrame()
    {
        var deltas = new List<float>();
        var manager = new GameObject("battle").AddComponent<BattleManager>();
        // Each battle frame passes its delta to the action, and the action records it and advances
        // the role by one frame.
        manager.AddUpdateAction(d => { deltas.Add(d); role.RunFrame(1); });
        // Facing -1 turns the role to 90 degrees on y and mirrors the body with an x scale of -1.
        // After three frames the body stands at x -1.
        role.FaceTo(-1);
        Frames(3);
        Assert.Equal(90f, role.transform.localEulerAngles.y, 3);
        Assert.Equal(-1f, role.BipRoot.localScale.x);
        Assert.True(role.IsMirror());
        Assert.Equal(new[] { Dt, Dt, Dt }, deltas);
        Assert.Equal(-1f, anim.transform.localPosition.x, 4);
        role.FaceTo(1);
        Frames(6);
        Assert.Equal(1f, role.BipRoot.localScale.x);
        Assert.Equal(1f, anim.transform.localPosition.x, 4);
        // After RemoveUpdateAction(null) the action no longer runs, so one more frame leaves the
        // count of deltas at nine.
        manager.RemoveUpdateAction(null);
        Frames(1);
        Assert.Equal(9, deltas.Count);
        Assert.Equal(Vector3.zero, role.GetPosition());

        // JumpFrame(30) lifts the body to y 1 and returns true. A frame of -60 brings it down,
        // stops at 0 and returns false.
        Assert.True(role.JumpFrame(30));
        Assert.Equal(1f, anim.transform.localPosition.y, 4);
        Assert.False(role.JumpFrame(-60));
        Assert.Equal(0f, anim.transform.localPosition.y);
    }

    [Fact]
    public void PauseAndPlay_ReachTheAnimatorAndTheEffects_AttackEffectsWaitForPlay()
    {
        var spark = Effect();
        var atkSpark = Effect(true);
        Assert.True(spark.activeSelf && atkSpark.activeSelf);
        anim.PlayName("run");
        Frames(3);
        float t = anim.GetCurrentTime();
        // Pause freezes the animator time and hides both effects' children. ResumeAtkEffect brings
        // back only the effect whose isAtkEffect is false. Play brings back the attack effect too
        // and resumes time, so three frames add 3 * Dt.
        role.Pause();
        Frames(3);
        Assert.Equal(t, anim.GetCurrentTime());
        Assert.False(spark.activeSelf || atkSpark.activeSelf);
        role.ResumeAtkEffect();
        Assert.True(spark.activeSelf);
        Assert.False(atkSpark.activeSelf);
        role.Play();
        Frames(3);
        Assert.True(atkSpark.activeSelf);
        Assert.Equal(t + 3 * Dt, anim.GetCurrentTime(), 4);
    }

    [Fact]
    public void RoleAnimation_TriggersStatesAndSwapsTheAttackClip()
    {
        // The later PlayName clears the run trigger before any frame runs. Its speed of 2 makes
        // one frame advance stand by 2 * Dt.
        anim.PlayName("run");
        anim.PlayName("stand", 2f);
        Assert.False(animator.IsTriggerSet("run"));
        Frames(1);
        Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("stand"));
        Assert.Equal(2 * Dt, anim.GetCurrentTime(), 4);

        // Attack("atk_b") puts attackChips[1] into the attack state. ResetAttackChip ignores an
        // unknown name and swaps in a known one, while Attack with an unknown name throws.
        anim.Attack("atk_b");
        Frames(15);
        Assert.Same(anim.attackChips[1], animator.currentClip);
        Assert.Equal(0.5f, anim.GetCurrentTime(), 4);
        anim.ResetAttackChip("nope");
        Assert.Same(anim.attackChips[1], animator.currentClip);
        anim.ResetAttackChip("atk_a");
        Assert.Same(anim.attackChips[0], animator.currentClip);
        Assert.Throws<KeyNotFoundException>(() => anim.Attack("nope"));
    }

    [Fact]
    public void Materials_SwitchInRange_ThenClearDissolvesACopyAndHides()
    {
        var own = body.sharedMaterial;
        var grey = new Material(Shader.Find("YX/Hero/hero_gray"));
        role.matSwitcher.materials = new[] { own, grey };
        // SwitchMat returns the material it put on the body. For an index outside the two
        // materials it returns null and leaves the body as it was.
        Assert.Same(grey, role.SwitchMat(1));
        Assert.Null(role.SwitchMat(2));
        Assert.Same(grey, body.sharedMaterial);
        Assert.Same(own, role.SwitchMat(0));

        var fx = Effect().transform.parent.gameObject;
        // Clear destroys the role's effects and gives the body a dissolve material as a copy,
        // leaving the hero material untouched. Its _Amount climbs over later frames until, near 1,
        // the role is deactivated.
        role.Clear();
        Frames(1);
        Assert.True(fx == null);
        var mat = body.sharedMaterial;
        Assert.Equal("YX/Hero/hero_battle_dissolve", mat.shader.name);
        Assert.Equal("YX/Hero/hero", own.shader.name);
        Frames(6);
        Assert.InRange(mat.GetFloat("_Amount"), 0.3f, 0.7f);
        Assert.True(role.gameObject.activeSelf);
        Frames(9);
        Assert.False(role.gameObject.activeSelf);
        Assert.InRange(mat.GetFloat("_Amount"), 0.95f, 1f);
    }

    [Fact]
    public void CatRole_PausesColoursAndGreysOnlyItsOwnCat()
    {
        // Both cats start on one shared material, so a change to one cat's gray state can be seen
        // not to reach the other.
        var shared = new Material(Shader.Find("Spine/SkeletonGraphic"));
        SkeletonGraphic Cat(out CatRole cat)
        {
            var go = new GameObject("cat");
            var spine = new GameObject("spine");
            spine.transform.SetParent(go.transform);
            var g = spine.AddComponent<SkeletonGraphic>();
            g.material = shared;
            cat = go.AddComponent<CatRole>();
            return g;
        }
        var graphic = Cat(out var cat);
        var other = Cat(out _);

        // While the cat is paused, its spine time stays at 0; once unpaused, three frames advance
        // it by 3 * Dt.
        cat.SetPause(true);
        Frames(3);
        Assert.Equal(0f, graphic.AnimationState.Time);
        cat.SetPause(false);
        Frames(3);
        Assert.Equal(3 * Dt, graphic.AnimationState.Time, 4);
        var red = new Color(1, 0, 0, 1);
        cat.SetColor(red);
        Assert.Equal(red, graphic.color);
        // _GRAY is set on this cat's own material only; the shared material and the other cat stay
        // without it.
        cat.SetGray(true);
        Assert.True(graphic.material.IsKeywordEnabled("_GRAY"));
        Assert.False(shared.IsKeywordEnabled("_GRAY") || other.material.IsKeywordEnabled("_GRAY"));
        cat.SetGray(false);
        Assert.False(graphic.material.IsKeywordEnabled("_GRAY"));
    }
}
