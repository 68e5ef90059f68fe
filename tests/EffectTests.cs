// Effects: EffectManager places copies on the roles' anchors; EffectInfo shows, flies, follows, pauses, ends.
using UnityEngine;
using Xunit;

public class EffectTests : World
{
    // A role as its prefab holds it: the body carries the Animator (trigger states) and RoleAnimation, a renderer,
    // head and chest anchors; the role has a MaterialSwitcher.
    internal static BattleRole Role(Transform stage, string name, float x, int layer)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        go.transform.SetParent(stage, false);
        go.transform.localPosition = new Vector3(x, 0, 0);
        go.layer = layer;
        var body = Child(go.transform, "body");
        var ctrl = new RuntimeAnimatorController();
        // Each state gets a trigger of the same name and one clip. The attack state plays
        // attack01, and hit lasts 0.6 while the others last 1.
        foreach (var (state, clip, length) in new[] { ("stand", "stand", 1f), ("run", "run", 1f), ("attack", "attack01", 1f), ("hit", "hit", 0.6f) })
        {
            ctrl.AddParameter(state, AnimatorControllerParameterType.Trigger);
            ctrl.AddState(state, new AnimationClip { name = clip, length = length });
        }
        var anim = body.gameObject.AddComponent<Animator>();
        anim.runtimeAnimatorController = ctrl;
        var role = go.AddComponent<BattleRole>();
        role.heroAnim = body.gameObject.AddComponent<RoleAnimation>();
        role.heroAnim.animator = anim;
        // These are the clips that Attack and ResetAttackChip look up by name and swap into the
        // attack state.
        role.heroAnim.attackChips = new[] { new AnimationClip { name = "atk_a", length = 2 }, new AnimationClip { name = "atk_b", length = 2 }, new AnimationClip { name = "atk01", length = 1 } };
        role.BipRoot = body;
        role.headPoint = Child(body, "head", 2);
        role.bodyPoint = Child(body, "chest", 1);
        // The body's renderer starts on the hero shader, the material that SwitchMat and Clear
        // work from.
        body.gameObject.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("YX/Hero/hero"));
        role.matSwitcher = go.AddComponent<MaterialSwitcher>();
        // The role is activated only at the end, so the components' enable-time code runs with
        // every part already attached.
        go.SetActive(true);
        return role;
    }

    internal static Transform Child(Transform parent, string name, float y = 0)
    {
        var t = new GameObject(name).transform;
        t.SetParent(parent, false);
        t.localPosition = new Vector3(0, y, 0);
        return t;
    }

    /// <summary>
    /// Makes a prefab effect with one particle child of 0.5 second duration, placed at the given
    /// anchor and shown in the given way.
    /// </summary>
    internal static EffectInfo Effect(string name, PlacePos at, EffectShowType type = EffectShowType.Normal)
    {
        var go = new GameObject(name);
        var info = go.AddComponent<EffectInfo>();
        info.putSection = at;
        info.showType = type;
        var main = Child(go.transform, "spark").gameObject.AddComponent<ParticleSystem>().main;
        main.duration = 0.5f;
        EngineHost.MakePrefab(go);
        return info;
    }

    static (BattleRole, BattleRole) Fighters()
    {
        var stage = new GameObject("stage").transform;
        // Puts the attacker at -2 on layer 9 and the defender at 2 on layer 10, both on one stage.
        return (Role(stage, "atk", -2, 9), Role(stage, "def", 2, 10));
    }

    [Fact]
    public void Effects_HitEffectShowsAtTargetHeadFollowsItThenGoes()
    {
        var (atk, def) = Fighters();
        def.FaceTo(-1);
        var fx = Effect("hit", PlacePos.Head);
        fx.startDelay = 0.2f;
        fx.followPosition = true;
        // The copy is placed under the defender's parent and mirrored to its -1 facing. Its child
        // takes the attacker's layer 9.
        EffectManager.Instance.PlayEffects(new[] { fx }, atk, def);
        var copy = GameObject.Find("hit(Clone)").transform;
        var spark = copy.GetChild(0).gameObject;
        Assert.Same(def.transform.parent, copy.parent);
        Assert.Equal(-1f, copy.localScale.x);
        Assert.Equal(9, spark.layer);
        // startDelay 0.2 keeps the spark hidden for the first frames, and Pause followed by Resume
        // does not show it early. By frame seven it is on.
        Frames(3);
        copy.GetComponent<EffectInfo>().Pause();
        copy.GetComponent<EffectInfo>().Resume();
        Assert.False(spark.activeSelf);
        Frames(4);
        Assert.True(spark.activeSelf);
        // Because followPosition is set, the copy stays on the defender's head point as the
        // defender moves.
        def.transform.localPosition = new Vector3(3, 0, 0);
        Frames(1);
        Assert.Equal(def.headPoint.position, copy.position);
        // The copy still exists twenty frames in and is gone three frames later.
        Frames(12);
        Assert.True(copy);
        Frames(3);
        Assert.False(copy);
    }

    [Fact]
    public void Effects_FlyingEffectLeavesFromOffsetPausesAndEndsOnTarget()
    {
        var (atk, def) = Fighters();
        var fx = Effect("bolt", PlacePos.Body, EffectShowType.FlyLine);
        fx.isAtkEffect = true;
        fx.offset = Vector3.up;
        fx.flySpeed = 8;
        fx.tweenCurve = AnimationCurve.Linear(0, 0, 1, 1);
        EffectManager.Instance.PlayEffects(new[] { fx }, atk, def);
        var copy = GameObject.Find("bolt(Clone)");
        // The flying effect starts at the attacker's chest plus its offset: (-2, 1, 0) + (0, 1, 0)
        // = (-2, 2, 0).
        Assert.Equal(new Vector3(-2, 2, 0), copy.transform.position);
        Frames(4);
        var info = copy.GetComponent<EffectInfo>();
        // While paused it holds its place. After Resume it flies on and is destroyed within thirty
        // frames, its last position less than 0.3 from the defender's chest.
        info.Pause();
        var held = copy.transform.position;
        Frames(10);
        Assert.Equal(held, copy.transform.position);
        Assert.InRange(held.x, -1.9f, 1.5f);
        info.Resume();
        var last = held;
        for (int i = 0; i < 30 && copy; i++)
        {
            last = copy.transform.position;
            Frames(1);
        }
        Assert.False(copy);
        Assert.True(Vector3.Distance(last, def.bodyPoint.position) < 0.3f);
    }

    [Fact]
    public void Effects_PlayAtRidesTheBodyAndPausesWithTheRole()
    {
        var (atk, _) = Fighters();
        var root = new GameObject("buffs").transform;
        // Copies of two effects go under one root, which PlayAt takes as a batch.
        var aura = Object.Instantiate(Effect("aura", PlacePos.Pelvis), root);
        aura.isAtkEffect = true;
        var beam = Object.Instantiate(Effect("beam", PlacePos.Body, EffectShowType.FlyLine), root);
        // PlayAt parents the pelvis effect to the role's footPoint and leaves the FlyLine effect
        // inactive.
        EffectManager.Instance.PlayAt(root.gameObject, atk);
        Assert.Same(atk.footPoint, aura.transform.parent);
        Assert.False(beam.gameObject.activeSelf);
        var spark = aura.transform.GetChild(0).gameObject;
        Frames(3);
        Assert.True(spark.activeSelf);
        // ResumeAtkEffect does not bring back this attack effect, and its time does not run while
        // paused. After thirty paused frames it still exists, and after Play it ends within
        // fourteen frames.
        atk.Pause();
        atk.ResumeAtkEffect();
        Frames(30);
        Assert.True(aura);
        Assert.False(spark.activeSelf);
        atk.Play();
        Assert.True(spark.activeSelf);
        Frames(14);
        Assert.False(aura);
    }

    [Fact]
    public void Effects_MissingTargetEndsTheBatchAndInactiveRoleDropsTheCopy()
    {
        var (atk, def) = Fighters();
        var slash = Effect("slash", PlacePos.Body, EffectShowType.FlyLine);
        slash.isAtkEffect = true;
        var hit = Effect("hit", PlacePos.Body);
        int finished = 0;
        // With no target, the finish callback runs at once, the flying slash stays at the
        // attacker, and the hit effect is never made.
        EffectManager.Instance.PlayEffects(new[] { slash, hit }, atk, null, () => finished++);
        Assert.Equal(1, finished);
        Frames(4);
        Assert.Equal(atk.transform.position, GameObject.Find("slash(Clone)").transform.position);
        Assert.Null(GameObject.Find("hit(Clone)"));
        // An inactive defender also means the hit copy is never made.
        def.gameObject.SetActive(false);
        EffectManager.Instance.PlayEffects(new[] { hit }, atk, def);
        Frames(1);
        Assert.Null(GameObject.Find("hit(Clone)"));
    }

    [Fact]
    public void EffectReference_MakesItsCopyAfterDelayOnTheForcedLayer()
    {
        var refer = new GameObject("glow");
        var rot = refer.AddComponent<EffectRandomRotation>();
        rot.min = new Vector3(0, 10, 0);
        rot.max = new Vector3(0, 20, 0);
        // The prefab turns its copy to a random y rotation between 10 and 20.
        EngineHost.MakePrefab(refer);
        var holder = new GameObject("holder").AddComponent<EffectReference>();
        holder.refer = refer;
        holder.delay = 0.2f;
        holder.isForceLayer = true;
        holder.layerName = "Effect";
        // With a delay of 0.2 there is no instance after five frames. After eleven it exists under
        // the holder, on the Effect layer.
        Frames(5);
        Assert.Null(holder.instance);
        Frames(6);
        Assert.Same(holder.transform, holder.instance.transform.parent);
        Assert.Equal(LayerMask.NameToLayer("Effect"), holder.instance.layer);
        Assert.InRange(holder.instance.transform.localEulerAngles.y, 10f, 20f);
    }
}
