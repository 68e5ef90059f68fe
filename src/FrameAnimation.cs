/*
 * Plays discrete frames from a float position fframe that OnUpdate moves by fps × deltaTime,
 * forward when isClock is set and backward otherwise. Subclasses report the frame count by setting
 * length in LoadFrame and draw a frame in PlayIntervarl; LoadFrame runs once until ReloadFrame
 * clears the flags. At either end the sequence wraps while isLoop is set or repeats remain.
 * Otherwise it stops on the end frame and calls finishedCallBack.
 */
using UnityEngine;
using System.Collections;
using System;

[SLua.CustomLuaClass]
public class FrameAnimation : TrunkAnimation
{
    public Action<FrameAnimation> intervalCallBack;
    public Action<FrameAnimation> finishedCallBack;

    private float _length;

    /// <summary>
    /// Reading length loads the frames first, so it is valid even before any Play.
    /// </summary>
    public float length
    {
        get
        {
            InitFrame();
            return _length;
        }
        set
        {
            _length = value;
        }
    }
    [HideInInspector]
    public bool isLoop = false;

    [HideInInspector]
    public float fps = 30;
    [HideInInspector]
    public bool isClock = true;
    [HideInInspector]
    public float fframe = 0;
    public int currentFrame
    {
        get
        {
            return (int)fframe;
        }
    }

    bool isLoadedFrames;
    bool isLoading;

	/// <summary>
	/// Clamps to the valid range: with length 5 and fframe 4.3 going forward, 5 becomes 4; going
	/// backward, a truncated value below 0 becomes 0.
	/// </summary>
	protected int GetNextIntFrame(){
		if (isClock) {
			int intFrame = (int)fframe + 1;
			int length = (int)this.length;
			return (intFrame < length) ? intFrame : (length - 1);
		} else {
			int intFrame = (int)fframe;
			return (intFrame >= 0) ? intFrame : 0;
		}
	}
	/// <summary>
	/// Backward play uses floor because the int cast truncates toward zero: fframe -0.5 gives -1
	/// here but 0 from currentFrame.
	/// </summary>
	protected int GetFixedIntCurrentFrame() {
		if (isClock) {
			return this.currentFrame;
		} else {
			return Mathf.FloorToInt (this.fframe);
		}
	}

    public override void Play()
    {
        Play(0);
    }

    public override void Stop()
    {
        Stop(0);
    }

    public IEnumerator YieldPlay(int frame)
    {
        Play(frame);

        while (_isPlaying)
        {
            yield return new WaitForEndOfFrame();
        }

    }

    public virtual void Play(float frame)
    {
        InitFrame();
        if (length <= 0)
        {
            return;
        }
        if (!isClock)
        {
            // Backward play mirrors the start frame, so frame 0 of a 10-frame sequence starts at
            // 9.
            frame = length - frame - 1;
        }
        _isPlaying = true;
        fframe = frame % length;
        // One frame behind the start, so the first OnUpdate sees a whole-frame gap and fires
        // intervalCallBack.
        prevIntFrame = fframe - 1;
        PlayIntervarl();
    }

    /// <summary>
    /// Stopping shows the given frame but does not call finishedCallBack; only OnUpdate does.
    /// </summary>
    public virtual void Stop(int frame)
    {
        _isPlaying = false;
        fframe = frame;
        ShowFrame(fframe);
    }

    public void ShowFrame(float frame)
    {
        InitFrame();
        fframe = frame;
        PlayIntervarl();
    }

    /// <summary>
    /// isLoading stops LoadFrame from re-entering if it reads length, whose getter calls back here.
    /// </summary>
    void InitFrame()
    {
        if (!isLoadedFrames && !isLoading)
        {
            isLoading = true;
            isLoadedFrames = true;
            LoadFrame();
        }
        isLoading = false;
    }

    public void ReloadFrame()
    {
        isLoadedFrames = false;
        isLoading = false;
    }

    float prevIntFrame;
    protected override void OnUpdate(float deltaTime)
    {
        if (!_isPlaying)
        {
            return;
        }

        if (fframe >= this.length && isClock)
        {
            if (isLoop || repeatCout > 0)
            {
                // Whole lengths are taken from both positions so their gap, used for
                // intervalCallBack, survives the wrap: length 10 and fframe 10.4 become 0.4.
                // Without looping, each wrap uses one repeat.
                while (fframe >= length)
                {
                    fframe -= length;
                    prevIntFrame -= length;
                }
                if (!isLoop)
                {
                    repeatCout--;
                }
            }
            else
            {
                Stop((int)this.length - 1);
                if (finishedCallBack != null)
                {
                    finishedCallBack(this);
                }
                return;
            }
        }
        else if (fframe < 0 && !isClock)
        {
            if (isLoop || repeatCout > 0)
            {
                while (fframe < 0)
                {
                    fframe += length;
                    prevIntFrame += length;
                }
                if (!isLoop)
                {
                    repeatCout--;
                }
            }
            else
            {
                Stop(0);
                
                if (finishedCallBack != null)
                {
                    finishedCallBack(this);
                }
                return;
            }
        }

        // intervalCallBack fires when fframe has moved at least one whole frame since it last
        // fired.
        if (intervalCallBack != null)
        {
            if (Mathf.Abs(fframe - prevIntFrame) >= 1)
            {
                intervalCallBack(this);
                prevIntFrame = currentFrame;
            }
        }


        // The frame is drawn before fframe advances, so each update shows the position reached by
        // the previous one.
        PlayIntervarl();

        if (isClock)
        {
            fframe += fps * deltaTime;
        }
        else
        {
            fframe -= fps * deltaTime;
        }
    }

    protected virtual void LoadFrame()
    { }

    protected virtual void PlayIntervarl()
    {
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        intervalCallBack = null;
        finishedCallBack = null;
    }
}
