/*
 * Drives a float curve over time on top of FrameAnimation and hands each sample to
 * TweenPlayIntervarl for subclasses to apply. fframe counts seconds, rising when mClock is true
 * and falling in reverse. The curve input is derived from fframe once the delay has passed.
 * OnUpdate handles the ends: one ping-pong bounce, looping or counted repeats, or a final clamped
 * sample followed by finishedCallBack.
 */
using UnityEngine;
using SLua;

[CustomLuaClass]
public abstract class TTweenAnimation : FrameAnimation
{
	public enum TweenPlayType
	{
		Normal,
		PingPong
	}

	public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0, 0, 0, 1.7f), new Keyframe(1, 1, 0.3f, 0));

	public float duration = 1.0f;

	public float startValue=-1;

	public float delay=0;

	public TweenPlayType tweenType=TweenPlayType.Normal;

	protected bool mClock;

	private bool isPingPong=false;

    public override void OnDestroy()
    {
        base.OnDestroy();
		animationCurve = null;
    }

    public override void Stop(int frame)
    {
        base.Stop(frame);
	}

    protected virtual void TweenLoadFrame()
	{
		// With fps 1, fframe advances by deltaTime, so frames are seconds; length covers the delay
		// plus the tween.
		fps = 1;
		length = duration + delay;
		isPingPong = false;
		mClock = isClock;
	}

	public override void OnEnable()
	{
		base.OnEnable();

		// The default of -1 skips this; a value of 0 or more jumps straight to that sample on
		// enable.
		if (startValue >= 0)
		{
			fframe = startValue;
			TweenPlayIntervarl(animationCurve.Evaluate(fframe));
		}
	}

	public override void Play(float frame)
	{
		TweenLoadFrame();
		if (!isClock)
		{
			fframe = length;
		}
		else
		{
			fframe = frame;
		}

		PlayIntervarl();

		_isPlaying = true;

		// While the delay runs, the curve's start (forward) or end (reverse) is shown at once.
		if (delay > 0)
		{
			if (mClock)
			{
				float v = animationCurve.Evaluate(0);
				TweenPlayIntervarl(v);
			}
			else
			{
				float v = animationCurve.Evaluate(1);
				TweenPlayIntervarl(v);
			}
		}
	}

	protected override void PlayIntervarl()
	{
		// Forward, the delay comes first: duration 2 and delay 0.5 at fframe 1.5 sample the curve
		// at 0.5. In reverse the delay counts from length, so fframe 2 samples 1.
		if (mClock && fframe >= delay)
		{
			float value = animationCurve.Evaluate((fframe - delay) / duration);
			TweenPlayIntervarl(value);
		}
		else if (!mClock && length - fframe >= delay)
		{
			float value = animationCurve.Evaluate(fframe / duration);
			TweenPlayIntervarl(value);
		}
	}

	protected override void OnUpdate(float deltaTime)
	{
		if (!_isPlaying)
			return;

		// Ends are checked before sampling, so the frame that overshoots is clamped or wrapped
		// first.
		if (fframe >= length && mClock)
		{
			if (tweenType == TweenPlayType.PingPong && !isPingPong)
			{
				fframe = length;
				mClock = !mClock;

				// pingpong模式下只进行一次反弹
				if (!isLoop)
				{
					isPingPong = true;
				}
			}
			else if (isLoop || repeatCout > 0)
			{
				// Subtracting length keeps the overshoot; repeatCout 2 without looping gives three
				// passes.
				fframe -= length;
				if (!isLoop)
				{
					repeatCout--;
				}
			}
			else
			{
				fframe = length; //修复最终值不匹配的问题
				PlayIntervarl();
				_isPlaying = false;
				if (finishedCallBack != null)
				{
					finishedCallBack(this);
				}
				return;
			}
		}
		else if (fframe <= 0 && !mClock)
		{
			if (tweenType == TweenPlayType.PingPong && !isPingPong)
			{
				fframe = 0;
				mClock = !mClock;
				// pingpong模式下只进行一次反弹
				if (!isLoop)
				{
					isPingPong = true;
				}
			}
			else if (isLoop || repeatCout > 0)
			{
				fframe += length;
				if (!isLoop)
				{
					repeatCout--;
				}
			}
			else
			{
				fframe = 0;//修复最终值不匹配的问题
				PlayIntervarl();
				_isPlaying = false;
				if (finishedCallBack != null)
				{
					finishedCallBack(this);
				}
				return;
			}
		}

		if (intervalCallBack != null)
		{
			intervalCallBack(this);
		}
		PlayIntervarl();

		if (mClock)
		{
			fframe += fps * deltaTime;
		}
		else
		{
			fframe -= fps * deltaTime;
		}
	}

	virtual protected void TweenPlayIntervarl(float value)
	{
	}
}
