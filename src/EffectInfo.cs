/*
 * Controls one spawned effect. EffectManager sets from, to and the follow transform, then calls
 * Play. Play builds the flight path and hides the children. Update counts unpaused time until
 * startDelay, then reveals the children and, for flying effects, tweens along the path with
 * LeanTween. Flying effects are destroyed when the tween completes; others are destroyed after
 * destroyHold seconds. Pause and Resume freeze the timer, the tween and child visibility, while
 * LateUpdate copies the follow transform's position and angles.
 */
using SLua;
using UnityEngine;

[CustomLuaClass]
public class EffectInfo : MonoBehaviour
{
    public float startDelay = 0;
    public Vector3 offset = Vector3.zero;
    /// <summary>
    /// Tween duration in seconds: path length divided by flySpeed.
    /// </summary>
    float flyTime = 0;

    public PlacePos putSection = PlacePos.Body;
    public PlacePos toSection = PlacePos.Body;

    public EffectShowType showType = EffectShowType.Normal;
    //控制点。例如：抛物线就是顶点
    public float ctrlParam = 0;
    [Range(0.0f, 1.0f)]
    public float parabolaX = 0f;
    public float parabolaRMin = -180;
    public float parabolaRMax = 180;
    public float flySpeed = 1;
    public AnimationCurve tweenCurve = new AnimationCurve(new Keyframe[] {
                                                                        new Keyframe(0.0f, 0.0f, 0, 1.7f),
                                                                        new Keyframe(1.0f, 1.0f, 0.3f, 0)});
    public bool autoDestory = true;
    /// <summary>
    /// The value -1 means derive the hold time from the particle durations in Init.
    /// </summary>
    public float destroyHold = -1;

    /// <summary>
    /// Starts paused, so Update and LateUpdate do nothing until Play or Resume.
    /// </summary>
    bool isPause = true;
    public bool isAtkEffect = false;

    /// <summary>
    /// Per-axis multipliers applied to followed angles. A zero component leaves that axis
    /// untouched.
    /// </summary>
    public Vector3 followAngleAxis = Vector3.one;

    [HideInInspector]
    public Vector3 from;

    [HideInInspector]
    public Vector3 to;

    LTBezierPath bezierPath;

    Transform followTrans;

    public bool followPosition;
    public bool followAngle;
    public bool lockRotation;
    public bool lockScale;

    System.DateTime activeTick;

    LTDescr bezierDescr;

    float startTime;
    private bool showing = false;
    /// <summary>
    /// Each child's original activeSelf, recorded in Init and restored when the effect is shown.
    /// </summary>
    bool[] activeState;

    void Awake()
    {
        activeTick = System.DateTime.Now;
    }

    void OnEnable()
    {
    }

    public void SetFollowTrans(Transform trans)
    {
        this.followTrans = trans;
    }

    void Init()
    {
        // from and to must already be set; this happens in EffectManager.PlayEffect.
        bezierPath = EffectFlyLogicHelper.GetFlyRoad(showType, from, to, ctrlParam, parabolaX, parabolaRMin, parabolaRMax);

        if (bezierPath != null)
        {
            // A flying effect stops following its anchor, so LateUpdate does not pull it back onto
            // the role.
            SetFollowTrans(null);
            bezierPath.place(transform, 0);

            if (flySpeed <= 0f)
            {
                // A non-positive speed becomes 1 to avoid dividing by zero. For example, length 10
                // at speed 5 gives a flyTime of 2.
                flySpeed = 1f;
            }

            flyTime = bezierPath.length/flySpeed;
        }

        if (autoDestory && destroyHold == -1)
        {
            // Only the exact sentinel -1 triggers the computation. Any other preset value is kept.
            destroyHold = EffectFlyLogicHelper.GetAllParticalsMaxDura(gameObject);
        }

        if (lockRotation)
        {
            transform.forward = Vector3.forward;
        }

        // Children are hidden after their state is recorded, so nothing shows during startDelay.
        activeState = new bool[transform.childCount];

        for (int i = 0; i < transform.childCount; i++)
        {
            activeState[i] = transform.GetChild(i).gameObject.activeSelf;
            transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    void RealPlay()
    {
        showing = true;

        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(activeState[i]);
        }

        if (bezierPath != null)
        {
            // The effect faces along the path and follows tweenCurve for easing. The completion
            // callback handles destruction of flying effects.
            bezierDescr = LeanTween.move(gameObject, bezierPath, flyTime).setOrientToPath(true).setEase(tweenCurve).setOnComplete(() =>
            {
                if (autoDestory)
                {
                    Destroy(gameObject);
                }
            });
        }
    }

    public void Play()
    {
        isPause = false;

        // Init runs only when the object is active in the hierarchy. EffectManager activates it
        // before calling Play.
        if (!gameObject.activeInHierarchy)
        {
            return;
        }

        Init();
    }

    void Update()
    {
        if (isPause)
        {
            return;
        }

        // Time accumulates only while unpaused, so pauses lengthen the delay and the hold.
        startTime += Time.deltaTime;

        if (!showing && startTime >= startDelay)
        {
            RealPlay();
        }

        // Non-flying effects only. With startDelay 0.5 and destroyHold 2, the effect is destroyed
        // once startTime passes 2.5.
        if (autoDestory && bezierDescr == null && startTime > startDelay + destroyHold )
        {
            Destroy(gameObject);
        }
    }

    public void Pause()
    {
        // Repeated calls are ignored, so Pause is idempotent.
        if (isPause)
        {
            return;
        }

        isPause = true;

        //停止飞行
        if (bezierDescr != null)
        {
            bezierDescr.pause();
        }

        //关闭全部粒子
        for (int i = 0; i < transform.childCount; i++)
        {
            // Every child is hidden regardless of its recorded state. Resume restores the states.
            transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    public void ResumeAtkEffect()
    {
        // Attack effects are left paused.
        if (!isAtkEffect)
        {
            Resume();
        }
    }

    public void Resume()
    {
        if (!isPause)
        {
            return;
        }
        isPause = false;

        if (bezierDescr != null)
        {
            bezierDescr.resume();
        }

        for (int i = 0; i < transform.childCount; i++)
        {
            // Before the reveal (showing false), children stay hidden. After it, their recorded
            // states return.
            transform.GetChild(i).gameObject.SetActive(showing && activeState[i]);
        }
    }

    void LateUpdate()
    {
        if (isPause)
        {
            return;
        }

        // Flying effects have no follow transform, so only stationary ones track their anchor.
        if (null != followTrans)
        {
            if (followPosition)
            {
                transform.position = followTrans.position;
            }

            if (followAngle)
            {
                Vector3 angle = transform.eulerAngles;

                if (followAngleAxis.x != 0)
                {
                    // Each enabled axis is replaced, not added. A factor of -1 mirrors that angle.
                    angle.x = followTrans.eulerAngles.x * followAngleAxis.x;
                }
                if (followAngleAxis.y != 0)
                {
                    angle.y = followTrans.eulerAngles.y * followAngleAxis.y;
                }
                if (followAngleAxis.z != 0)
                {
                    angle.z = followTrans.eulerAngles.z * followAngleAxis.z;
                }

                transform.eulerAngles = angle;
            }
        }
    }
}
