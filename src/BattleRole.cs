/*
 * Drives one battle character. It exposes attach-point transforms that effects use as anchors, and
 * it pauses and resumes its animation together with the EffectInfo components under it. It moves
 * the animated child each frame along a facing direction and mirrors the skeleton to face left or
 * right. Clear removes attached effects, then runs a dissolve shader before hiding the object. The
 * class is exported to Lua.
 */
using System.Collections;
using SLua;
using UnityEngine;

[CustomLuaClass]
public class BattleRole : MonoBehaviour
{
    private Renderer _render;
    public  Renderer render
    {
        get
        {
            // The lookup includes inactive children. If no renderer exists, the field stays null
            // and the search repeats on every access.
            if (_render ==null)
            {
                _render = GetComponentInChildren<Renderer>(true);
            }
            return _render;
        }

    }
    public RoleAnimation heroAnim;
    public MaterialSwitcher matSwitcher;

    [HideInInspector]
    public Camera camera;

    [HideInInspector]
    public Camera uiCamera;

    bool playAudio = false;
    public Texture dissolveSrc;

    public Transform BipRoot;

    protected bool isMirror = false;


    public Transform headPoint;
    public Transform bodyPoint;
    public Transform leftHand;
    public Transform rightHand;
    public Transform pelvis;
    public Transform leftFoot;
    public Transform rightFoot;
    public Transform weaponPoint1;
    public Transform weaponPoint2;

    public void Pause()
    {
        heroAnim.Pause();
        // GetComponentsInChildren without includeInactive skips inactive effects, so those keep
        // their current pause state.
        foreach (var e in GetComponentsInChildren<EffectInfo>())
        {
            e.Pause();
        }
    }

    public void Play()
    {
        heroAnim.Play();

        foreach (var e in GetComponentsInChildren<EffectInfo>())
        {
            e.Resume();
        }
    }
    public void PauseAnim()
    {
        heroAnim.Pause();
    }
    public void PlayAnim()
    {
        heroAnim.Play();
    }

    public void ResumeAtkEffect()
    {
        // EffectInfo.ResumeAtkEffect resumes only effects whose isAtkEffect is false, so attack
        // effects stay paused.
        foreach (var e in GetComponentsInChildren<EffectInfo>())
        {
            e.ResumeAtkEffect();
        }
    }

    public void SetMirror(bool mirror)
    {
        // Without a BipRoot, isMirror is also left unchanged, so IsMirror keeps reporting the
        // previous state.
        if (null == BipRoot)
        {
            return;
        }

        // A negative X scale on the skeleton root flips the model horizontally without rotating
        // the object.
        BipRoot.localScale = new Vector3(mirror ? -1 : 1,1,1);

        isMirror = mirror;
    }

    public bool IsMirror()
    {
        return isMirror;
    }

    public void PlayAnim(MapRoleActionType anim)
    {
    }

    public Material SwitchMat(int index)
    {
        if (null != matSwitcher)
        {
            return matSwitcher.SwitchMat(index);
        }

        return null;
    }

    public void RunFrame(int moveDir,float speed)
    {
        // Only the heroAnim child moves; this transform stays put. With dir (-1,0,0), moveDir 1,
        // speed 10 and deltaTime 0.02, x changes by -0.2.
        heroAnim.transform.localPosition += dir * moveDir * Time.deltaTime * speed;
    }

    public void RunFrame(int moveDir)
    {
        // Uses a default speed of 10.
        RunFrame(moveDir, 10);
    }

    public bool JumpFrame(float speed)
    {
        // A negative speed moves down, so callers descend by passing negative values.
        heroAnim.transform.localPosition += Vector3.up * Time.deltaTime * speed;

        // Landing is at local y 0. The position is clamped to the ground and false is returned,
        // while true means still airborne.
        if (heroAnim.transform.localPosition.y <= 0)
        {
            var pos = heroAnim.transform.localPosition;

            heroAnim.transform.localPosition = new Vector3(pos.x, 0, pos.z);
            return false;
        }

        return true;
    }

    public Vector3 GetPosition()
    {
        return transform.localPosition;
    }
    public float GetPositionX()
    {
        return transform.localPosition.x;
    }
    public float GetPositionY()
    {
        return transform.localPosition.y;
    }

    public void SetPosition(float x,float y,float z)
    {
        transform.localPosition = new Vector3(x,y,z);
    }
    [HideInInspector]
    public Vector3 dir = Vector3.right;
    public void FaceTo(int dir)
    {
        // The Y rotation is fixed at 90; facing comes from dir and mirroring instead. Any value
        // other than -1 leaves the role unmirrored.
        transform.localEulerAngles = Vector3.up * 90;
        this.dir = Vector3.right * dir;
        SetMirror(-1 == dir);
    }

    public void Clear()
    {
        ClearEffect();
        // Effects go first. The coroutine then hides the object, which triggers OnDisable and
        // ClearEffect again.
        StartCoroutine(HeroDissolve());    
    }

    public void ClearEffect()
    {
        // Only effects parented under heroAnim are destroyed, not every effect under this object.
        foreach (var e in heroAnim.transform.GetComponentsInChildren<EffectInfo>())
        {
            Object.Destroy(e.gameObject);
        }
    }


    //hero_battle_dissolve
    IEnumerator HeroDissolve()
    {
        // Renderer.material returns a per-renderer material instance, so the shader change does
        // not touch the shared asset.
        Material mat = render.material;
        mat.shader = Shader.Find("YX/Hero/hero_battle_dissolve");
        mat.SetTexture("_DissolveSrc", dissolveSrc);
        mat.SetFloat("_BlendModeSrc", (float)UnityEngine.Rendering.BlendMode.SrcAlpha);
        mat.SetFloat("_BlendModeDst", (float)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
        Color color = new Color();
        color.r = 0;
        color.g = 0;
        color.b = 0;
        color.a = 1;
        mat.SetColor("_ColorAnimate", color);
        mat.SetFloat("_alpha", .2f);

        // A new ShaderAnimation is added on each call. It drives _Amount from 0 to 1 over 0.5
        // seconds, matching the wait below.
        ShaderAnimation anim = gameObject.AddComponent<ShaderAnimation>();
        anim.mat = mat;
        anim.shaderName = "_Amount";
        anim.fromF = 0;
        anim.toF = 1;
        anim.duration = .5f;
        anim.Play(0f);

        yield return new WaitForSeconds(.5f);
        gameObject.SetActive(false);
    }


    /// <summary>
    /// Hiding the role for any reason removes the effects under heroAnim.
    /// </summary>
    public void OnDisable()
    {
        ClearEffect();
    }

    public void Destroy()
    {
        GameObject.Destroy(gameObject);
    }

    public Transform footPoint
    {
        get
        {
            // EffectManager uses this as the fallback attach point when a named point is missing.
            return heroAnim.transform;
        }
    }
}
