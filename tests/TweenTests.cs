// Tweens: TTweenAnimation's timing (delay, reverse, ping-pong, loop, repeat, exact end) and what each kind moves.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test runs in its own instance on a fresh world built by the World constructor, so the
/// finished counter and any scene objects start empty.
/// </summary>
public class TweenTests : World
{
    /// <summary>
    /// The timing traces below expect each frame of this length to move a linear tween by 0.25,
    /// after a first frame in which it does not move.
    /// </summary>
    const float Step = 0.25f;
    /// <summary>
    /// Counts finishedCallBack calls from every tween made through Tween&lt;T&gt;, plus the fade
    /// tween in the first test.
    /// </summary>
    int finished;

    /// <summary>
    /// Adds the tween to the given object, or to a new object named after the type. It also sets a
    /// linear 0-to-1 curve, so the eased value equals raw progress, and hooks the finish counter.
    /// </summary>
    T Tween<T>(GameObject go = null) where T : TTweenAnimation
    {
        var t = (go ?? new GameObject(typeof(T).Name)).AddComponent<T>();
        t.animationCurve = AnimationCurve.Linear(0, 0, 1, 1);
        t.finishedCallBack = a => finished++;
        return t;
    }

    /// <summary>
    /// Scales from zero to one, so localScale.x reads directly as the tween's progress.
    /// </summary>
    ScaleAnimation Scale()
    {
        var t = Tween<ScaleAnimation>();
        t.from = Vector3.zero;
        t.to = Vector3.one;
        return t;
    }

    /// <summary>
    /// xUnit rounds both values to the given number of decimal places before comparing.
    /// </summary>
    static void Near(float expected, float actual, int digits = 3) => Assert.Equal(expected, actual, digits);

    [Fact]
    public void Tweens_AlphaFollowsTheCurveAfterTheDelayAndEndsExact()
    {
        var image = new GameObject("img", typeof(RectTransform)).AddComponent<Image>();
        // Added directly rather than through Tween<T>, so it keeps its own curve, which is why the
        // halfway check evaluates fade.animationCurve.
        var fade = image.gameObject.AddComponent<AlphaAnimation>();
        fade.delay = 0.5f;
        fade.finishedCallBack = a => finished++;
        fade.Play();

        // Three frames still fall inside the 0.5 s delay, so the alpha has not moved.
        Frames(3, Step);
        Near(0, image.color.a);
        Frames(2, Step);
        Near(fade.animationCurve.Evaluate(0.5f), image.color.a);
        Frames(2, Step);
        // This is an exact comparison, not Near, so the last frame must land exactly on the end
        // value.
        Assert.Equal(1f, image.color.a);
        Assert.False(fade.isPlaying);
        // Extra frames past the end must not fire the callback again.
        Frames(3, Step);
        Assert.Equal(1, finished);
    }

    // mode: 0 once, 1 ping-pong, 2 one repeat, 3 loop; the trace is scale.x after Play and after each frame
    [Theory]
    [InlineData(false, 0, "0 0 0.25 0.5 0.75 1 1", 1)]
    [InlineData(true, 0, "1 1 0.75 0.5 0.25 0 0", 1)]
    [InlineData(false, 1, "0 0 0.25 0.5 0.75 1 0.75 0.5 0.25 0 0", 1)]
    [InlineData(false, 2, "0 0 0.25 0.5 0.75 0 0.25 0.5 0.75 1 1", 1)]
    [InlineData(false, 3, "0 0 0.25 0.5 0.75 0 0.25 0.5 0.75 0 0.25", 0)]
    public void Tween_TimingRules(bool reverse, int mode, string trace, int finishes)
    {
        var t = Scale();
        // A false isClock plays from the end back to the start, giving the 1-to-0 trace.
        t.isClock = !reverse;
        t.tweenType = mode == 1 ? TTweenAnimation.TweenPlayType.PingPong : TTweenAnimation.TweenPlayType.Normal;
        t.isLoop = mode == 3;
        // One repeat makes a second run that restarts at 0 without showing 1 at the join. Looping
        // never finishes, so its expected finish count is 0.
        t.SetRepeat(mode == 2 ? 1 : 0);
        t.Play();
        // Recorded right after Play, before any frame, so the trace has one more entry than frames
        // stepped. For example, 7 tokens means 6 frames.
        var values = new List<float> { t.transform.localScale.x };
        for (int i = 1; i < trace.Split(' ').Length; i++)
        {
            Frames(1, Step);
            values.Add(t.transform.localScale.x);
        }
        // Invariant culture and "0.###" give text such as "0.25" and "1" with a dot on every
        // machine.
        Assert.Equal(trace, string.Join(" ", values.Select(v => v.ToString("0.###", CultureInfo.InvariantCulture))));
        Assert.Equal(finishes, finished);
    }

    [Fact]
    public void Tween_PlayFromFrameStopStartValueAndGroup()
    {
        var t = Scale();
        // Starts at half progress, so the scale is 0.5 before any frame.
        t.Play(0.5f);
        Near(0.5f, t.transform.localScale.x);
        Frames(2, Step);
        // Stopping at 0 puts the value back to the start. Six more frames, enough to outlast the
        // run, still fire no callback.
        t.Stop(0);
        Frames(6, Step);
        Assert.Equal(0f, t.transform.localScale.x);
        Assert.Equal(0, finished);

        var auto = Scale();
        // startValue and isAutoPlay are set while the object is inactive, so that reactivating it
        // starts the tween at 0.25. Two frames then advance it by one Step.
        auto.gameObject.SetActive(false);
        auto.startValue = 0.25f;
        auto.isAutoPlay = true;
        auto.gameObject.SetActive(true);
        Near(0.25f, auto.transform.localScale.x);
        Frames(2, Step);
        Near(0.5f, auto.transform.localScale.x);

        var group = new GameObject("group").AddComponent<AnimGroup>();
        group.anims = new TTweenAnimation[] { Scale(), Scale() };
        // Revert first puts each member at its end value, then plays it back to 0 over six frames.
        // Stop returns each one to 1.
        group.Revert();
        Assert.All(group.anims, a => Assert.Equal(1f, a.transform.localScale.x));
        Frames(6, Step);
        Assert.All(group.anims, a => Assert.Equal(0f, a.transform.localScale.x));
        group.Stop();
        Assert.All(group.anims, a => Assert.Equal(1f, a.transform.localScale.x));
    }

    [Fact]
    public void Tween_EachKindMovesItsOwnTarget()
    {
        // PopupAnim plays on its own and is left out of the finish count; its object is expected
        // to carry a CanvasGroup.
        var popup = new GameObject("popup").AddComponent<PopupAnim>();
        var alpha = Tween<AlphaAnimation>();
        var group = alpha.gameObject.AddComponent<CanvasGroup>();
        var scale = Tween<ScaleAnimation>();
        scale.from = Vector3.zero;
        scale.to = Vector3.one * 2;
        var color = Tween<ColorAnimation>();
        var child = new GameObject("child", typeof(RectTransform)).AddComponent<Image>();
        // The colour tween must reach this child image. It goes from black to white, so green is
        // 0.5 at halfway.
        child.transform.SetParent(color.transform, false);
        color.from = Color.black;
        var line = Tween<LineAnimation>();
        // z stays 3 at both halfway and the end, although to.z is 0.
        line.transform.localPosition = new Vector3(0, 0, 3);
        line.to = new Vector3(4, 8, 0);
        var rtLine = Tween<RTLineAnimation>(new GameObject("rt", typeof(RectTransform)));
        rtLine.to = new Vector3(10, 20, 0);
        var bezier = Tween<BezierLineAnimation>();
        // With the object starting at the origin, the quadratic Bezier at t=0.5 is
        // 0.25·(0,0,0)+0.5·(0,4,0)+0.25·(4,0,0) = (1,2,0).
        bezier.cross = new Vector3(0, 4, 0);
        bezier.to = new Vector3(4, 0, 0);
        var fantasy = Tween<FantasyLineAnimation>();
        fantasy.to = new Vector3(10, 0, 0);
        // The curve peaks at 0.5, which shows up as y 10 at halfway and returns to 0 at the end.
        fantasy.fantasyCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1), new Keyframe(1, 0));
        var lockedY = Tween<FantasyLineAnimation>();
        lockedY.transform.localPosition = new Vector3(0, 3, 0);
        lockedY.to = new Vector3(10, 0, 0);
        // Locking y and z keeps y at 3 while x still moves.
        lockedY.isLockAxes = new Vector3(0, 1, 1);
        lockedY.fantasyCurve = fantasy.fantasyCurve;
        var rotate = Tween<RotateAnimation>();
        rotate.to = new Vector3(0, 0, 90);
        var shader = Tween<ShaderAnimation>();
        shader.mat = new Material(Shader.Find("Custom/Dissolve"));
        shader.shaderName = "_Cut";
        var vec = Tween<ShaderAnimation>();
        vec.mat = shader.mat;
        vec.shaderName = "_V";
        vec.animationType = ShaderAnimationType.Vector;
        vec.toV = new Vector3(2, 2, 2);
        vec.fromV = new Vector3(0, 0, 1);
        var matColor = Tween<MatColorAnimation>();
        matColor.gameObject.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Standard"));
        matColor.from = Color.black;
        var uv = Tween<MatUVAnimation>();
        uv.gameObject.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Standard"));
        // At halfway these speeds give a texture offset of (1, 0.5).
        uv.uSpeed = 2;
        uv.vSpeed = 1;
        new SLua.LuaSvr();
        // Defines a global helper whose returned closure stores the target and value in a global
        // table named by cmd. The "hp" tween therefore writes hp.target and hp.value, 15 at
        // halfway and 20 at the end.
        SLua.LuaState.main.doString("function get_tweenhelper_fn(cmd) return function(c, v) _G[cmd] = {target = c, value = v} end end");
        var value = Tween<ValueAnimation>();
        value.luaCmd = "hp";
        value.component = value.transform;
        value.from = 10;
        value.to = 20;
        var all = new TTweenAnimation[] { alpha, scale, color, line, rtLine, bezier, fantasy, lockedY, rotate, shader, vec, matColor, uv, value };
        Array.ForEach(all, a => a.Play());

        Frames(1, Step);
        Near(0.5f, popup.transform.localScale.x);
        Near(0, popup.GetComponent<CanvasGroup>().alpha);
        // Three frames in all reach halfway, as in the traces.
        Frames(2, Step);
        Near(0.5f, group.alpha);
        Near(1, scale.transform.localScale.y);
        Near(0.5f, child.color.g);
        Assert.Equal(new Vector3(2, 4, 3), line.transform.localPosition);
        Assert.Equal(new Vector2(5, 10), ((RectTransform)rtLine.transform).anchoredPosition);
        Assert.Equal(new Vector3(1, 2, 0), bezier.transform.localPosition);
        Assert.Equal(new Vector3(5, 10, 0), fantasy.transform.localPosition);
        Assert.Equal(new Vector3(5, 3, 0), lockedY.transform.localPosition);
        Near(45, rotate.transform.localEulerAngles.z, 2);
        Near(0.5f, shader.mat.GetFloat("_Cut"));
        Near(4f / 3, shader.mat.GetVector("_V").z);
        Near(0.5f, matColor.render.material.color.b);
        Assert.Equal(new Vector2(1, 0.5f), uv.render.material.GetTextureOffset("_MainTex"));
        Assert.Equal(value.transform, SLua.LuaState.main["hp.target"]);
        Assert.Equal(15.0, SLua.LuaState.main["hp.value"]);

        // Six frames in all reach the exact end values.
        Frames(3, Step);
        Assert.Equal(Vector3.one, popup.transform.localScale);
        Assert.Equal(1f, popup.GetComponent<CanvasGroup>().alpha);
        Assert.Equal(new Vector3(4, 8, 3), line.transform.localPosition);
        Assert.Equal(new Vector3(10, 0, 0), fantasy.transform.localPosition);
        Assert.Equal(Color.white, child.color);
        Assert.Equal(20.0, SLua.LuaState.main["hp.value"]);
        // Each listed tween finishes once; the popup adds nothing to the count.
        Assert.Equal(all.Length, finished);
    }
}
