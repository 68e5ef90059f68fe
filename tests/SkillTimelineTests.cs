// Skill timeline tool: ExportSkill plays a skill timeline on two roles and a camera, pauses on hits, exports Lua.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class SkillTimelineTests : World
{
    /// <summary>
    /// Set by Build and read by the tests.
    /// </summary>
    PlayableDirector director;
    BattleRole atk, def;
    Transform rig;
    MotionBlur blur;
    TrackAsset effectTrack;

    /// <summary>
    /// Adds a clip on the track at start with the given duration (0.4 by default) and returns its
    /// asset typed.
    /// </summary>
    static T Clip<T>(TrackAsset track, double start, double duration = 0.4) where T : PlayableAsset
    {
        var clip = track.CreateClip<T>();
        clip.start = start;
        clip.duration = duration;
        return (T)clip.asset;
    }

    /// <summary>
    /// Registers the effect under its name so it can be loaded by that name.
    /// </summary>
    static EffectInfo Fx(string name)
    {
        var fx = EffectTests.Effect(name, PlacePos.Body);
        Resources.Register(name, fx.gameObject);
        return fx;
    }

    void Build()
    {
        var root = new GameObject("skill");
        // The attacker starts at x -2 and the defender at x 2.
        atk = EffectTests.Role(root.transform, "atk", -2, 9);
        def = EffectTests.Role(root.transform, "def", 2, 10);
        // The camera hangs under rig, which carries the shake and line animations, so
        // rig.localPosition shows the shake.
        var focus = EffectTests.Child(root.transform, "focus").gameObject.AddComponent<AutoFocusCamera>();
        rig = EffectTests.Child(focus.transform, "rig");
        rig.gameObject.AddComponent<ShakeAnimation>();
        rig.gameObject.AddComponent<LineAnimation>();
        var cam = EffectTests.Child(rig, "cam").gameObject.AddComponent<Camera>();
        blur = cam.gameObject.AddComponent<MotionBlur>();

        var tl = ScriptableObject.CreateInstance<TimelineAsset>();
        tl.name = "fireball";
        director = root.AddComponent<PlayableDirector>();
        director.playableAsset = tl;
        // Clip spans: anim 0–0.4, effect 0.1–0.5, hit 0.2–0.6, move 0–0.5, shake and blur 0.1–0.5,
        // time scale 0.9–1.0.
        var anim = tl.CreateTrack<TimelineRoleAnimTrack>("anim");
        Clip<TimelineRoleAnimAsset>(anim, 0).skillName = "atk01";
        effectTrack = tl.CreateTrack<TimelineEffectTrack>("effect");
        var effect = Clip<TimelineEffectAsset>(effectTrack, 0.1);
        effect.effect = new[] { Fx("fx_slash") };
        effect.isMirrors = new bool[1];
        var hitTrack = tl.CreateTrack<TimelineHitTrack>("hit");
        var hit = Clip<TimelineHitAsset>(hitTrack, 0.2);
        hit.skillName = "hit";
        // The null slot is skipped on export, so the hit's effects list holds only fx_hit.
        hit.effect = new[] { Fx("fx_hit"), null };
        var move = Clip<TimelineMoveAsset>(tl.CreateTrack<TimelineMoveTrack>("move"), 0, 0.5);
        move.mode = 1;
        move.endPos = Vector3.right;
        move.curve = AnimationCurve.Linear(0, 0, 1, 1);
        Clip<TimelineShakeAsset>(tl.CreateTrack<TimelineShakeTrack>("shake"), 0.1);
        Clip<TimelineMotionBlurAsset>(tl.CreateTrack<TimelineMotionBlurTrack>("blur"), 0.1).value = 0.7f;
        Clip<TimelineTScaleAsset>(tl.CreateTrack<TimelineTScaleTrack>("tscale"), 0.9, 0.1).frame = 30;
        root.AddComponent<ExportSkill>().camera = cam;
    }

    [Fact]
    public void SkillTimeline_ClipsDriveRolesCameraAndEffects()
    {
        Build();
        // After 9 frames the effect track is bound to atk. atk is in attack at normalized 0.3, def
        // is in hit at 0.1/0.6 of its clip, both effects exist, the rig is shaken 0.02 and blur is
        // 0.7.
        Frames(9);
        Assert.Same(atk, director.GetGenericBinding(effectTrack));
        var atkState = atk.heroAnim.animator.GetCurrentAnimatorStateInfo(0);
        Assert.True(atkState.IsName("attack"));
        Assert.Equal(0.3f, atkState.normalizedTime, 3);
        Assert.Equal("atk01", atk.heroAnim.animator.currentClip.name);
        var defState = def.heroAnim.animator.GetCurrentAnimatorStateInfo(0);
        Assert.True(defState.IsName("hit"));
        Assert.Equal(0.1f / 0.6f, defState.normalizedTime, 3);
        Assert.NotNull(GameObject.Find("fx_slash(Clone)"));
        Assert.NotNull(GameObject.Find("fx_hit(Clone)"));
        Assert.Equal(0.02f, rig.localPosition.magnitude, 4);
        Assert.Equal(0.7f, blur.blurAmount);
        // After 60 more frames the shake has ended with rig at zero, and blur is 0.23. The move
        // clip has carried atk one unit right from -2 to -1, and def has not moved.
        Frames(60);
        Assert.Equal(Vector3.zero, rig.localPosition);
        Assert.Equal(0.23f, blur.blurAmount);
        Assert.Equal(-1f, atk.transform.position.x, 4);
        Assert.Equal(2f, def.transform.position.x);
    }

    [Fact]
    public void SkillTimeline_TimeScaleClipPausesThenButtonExportsEveryClip()
    {
        Build();
        // By frame 28 the time-scale clip sets Time.timeScale to 0, and director time stays put
        // for 10 frames. Six more frames restore 1.
        Frames(28);
        var held = director.time;
        Assert.Equal(0f, Time.timeScale);
        Frames(10);
        Assert.Equal(held, director.time);
        Assert.Equal(0f, Time.timeScale);
        Frames(6);
        Assert.Equal(1f, Time.timeScale);

        // The export writes under Assets/Lua/data/manual/skill relative to the current directory,
        // so the test points it at persistent and restores it in finally.
        Assert.True(Directory.Exists(Path.Combine(Application.dataPath, "Lua/data/manual/skill")));
        var cwd = Environment.CurrentDirectory;
        var dir = Directory.CreateDirectory(Path.Combine(persistent, "Assets/Lua/data/manual/skill"));
        try
        {
            Environment.CurrentDirectory = persistent;
            GUI.Click("导出Lua");
            Frames(1);
        }
        finally
        {
            Environment.CurrentDirectory = cwd;
        }
        // The file is named after the timeline, and each track appears once by its action name.
        // Carriage returns are stripped so the effects check holds on any line ending.
        var lua = File.ReadAllText(Path.Combine(dir.FullName, "skill_fireball.lua"));
        Assert.StartsWith("resmng.prop_skill_data[\"fireball\"] = {", lua);
        foreach (var action in new[] { "anim", "effect", "hit", "move", "shake", "motion_blur", "time_scale" })
        {
            Assert.Contains("action_name = \"" + action + "\"", lua);
        }
        Assert.Contains("duration_time = 0.5,", lua);
        Assert.Contains("effects = {\n         \"fx_hit\",\n     },", lua.Replace("\r", ""));
    }
}
