/*
 * Base component for the animations here. Update turns Unity's frame time into an animation delta
 * using AnimationTool's static switches, ticks any pending WaitTime countdowns, then passes the
 * delta to OnUpdate, which subclasses override along with Play and Stop. Playback starts from
 * Awake when isPlayAwake is set or from OnEnable when isAutoPlay is set. YieldPlay and
 * YiedWaitFinish check _isPlaying at the end of each frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[SLua.CustomLuaClass]
[ExecuteInEditMode]
public class TrunkAnimation : MonoBehaviour {

    public delegate void AnimationCallBackT<T>(T animation);

    [HideInInspector]
    public bool unScaleTimeScale = false;

    [HideInInspector]
    public bool isAutoPlay = false;
    [HideInInspector]
    public bool isPlayAwake = false;

    protected bool _isPlaying = false;

    public bool isPlaying
    {
        get
        {
            return _isPlaying;
        }
    }

    protected Vector3 tv3;
    protected Vector2 tv2;
    bool isInit;
    protected int repeatCout;

    /// <summary>
    /// isAutoPlay is false during this Play call and is restored afterwards.
    /// </summary>
    public virtual void Awake()
    {
        if (isPlayAwake)
        {
            bool wasAutoPlay = this.isAutoPlay;
            isAutoPlay = false;
            Play();
            isAutoPlay = wasAutoPlay;
        }
    }

    /// <summary>
    /// Application.isPlaying is checked because the class also runs in edit mode.
    /// </summary>
    public virtual void OnEnable()
    {
        if (isAutoPlay && Application.isPlaying)
        {
            Play();
        }
    }

    public virtual void OnDisable()
    {
    }

    public virtual void OnDestroy()
    {
    }

    double startTime = 0;

    void EditorUpdate()
    {
    }

    public virtual void Start()
    {
        OnStart();
    }

    public virtual System.Collections.IEnumerator YieldPlay()
    {
        Play();
        while (_isPlaying)
        {
            yield return waitForEndofFrame;
        }
    }

    public System.Collections.IEnumerator YiedWaitFinish()
    {
        while (_isPlaying)
        {
            yield return waitForEndofFrame;
        }
    }

    /// <summary>
    /// Sets how many extra wraps may happen before finishing; FrameAnimation uses one per wrap.
    /// </summary>
    public void SetRepeat(int count)
    {
        repeatCout = count;
    }


    /// <summary>
    /// Fixed step, in seconds, used per frame when AnimationTool.isRealTime is off.
    /// </summary>
    protected float gap = 0.017f;
    [HideInInspector]
    public bool isReceivePause = true;
    [HideInInspector]
    public bool isReceiveTimeScale = true;
    void Update()
    {
        if (isReceivePause && AnimationTool.isPaused)
            return;

        float deltaTime = 0f;
        if (AnimationTool.isRealTime)
        {
            if (unScaleTimeScale)
            {
                deltaTime = Time.unscaledDeltaTime;
            }
            else
            {
                deltaTime = Time.deltaTime;
            }
        }
        else
        {
            // Example: with isFixedUnRealTime on and a 0.05 s frame, deltaTime is min(0.017, 0.05)
            // = 0.017, and a timeScale of 2 then makes it 0.034.
            deltaTime = gap;
            if (AnimationTool.isFixedUnRealTime)
            {
                deltaTime = Mathf.Min(gap, Time.deltaTime);
            }
        }

        if (isReceiveTimeScale)
        {
            deltaTime *= AnimationTool.timeScale;
        }

        // Countdowns advance only while this component updates, so they obey pause and timeScale
        // just as the animation does.
        for (int i = 0; i < keys.Count; i++)
        {
            currentWaitTime[keys[i]] -= deltaTime;
        }
        OnUpdate(deltaTime);
    }

    WaitForEndOfFrame waitForEndofFrame = new WaitForEndOfFrame();

    Dictionary<long, float> currentWaitTime = new Dictionary<long, float>();
    
    List<long> keys = new List<long>();
    /// <summary>
    /// Holds until Update has taken second off this id's entry; ids must be unique because Add
    /// throws on a duplicate, and AnimationTool.Wait ensures this by incrementing waitId.
    /// </summary>
    protected IEnumerator WaitTime(float second, long id)
    {
        currentWaitTime.Add(id, second);
        keys.Add(id);
        while (currentWaitTime[id] > 0)
        {
            yield return new WaitForEndOfFrame();
        }
        keys.Remove(id);
        currentWaitTime.Remove(id);
    }

    /// <summary>
    /// OnInit runs at most once per component.
    /// </summary>
    public void Init()
    {
        if (!isInit)
        {
            isInit = true;
            OnInit();
        }
    }

    public virtual void Play()
    {
    }

    public virtual void Stop()
    { }
    public virtual void OnStart()
    { }

    protected virtual void OnInit()
    { }

    protected virtual void OnUpdate(float deltaTime)
    { }

}
