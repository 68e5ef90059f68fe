/*
 * Jitters the object around the local position saved by Play, jumping every shakeRate seconds to a
 * random point shakeRange away; Stop puts it back. lookX and lookY zero the offset on their axis.
 */
using UnityEngine;

[SLua.CustomLuaClass]
public class ShakeAnimation : TrunkAnimation
{
    public float shakeRange;
    public float shakeRate;
    public bool lookX;
    public bool lookY;
    float t;
    bool isCache;
    Vector3 cachePos;

    public override void Play()
    {
        _isPlaying = true;
        t = 0;
        isCache = true;
        cachePos = transform.localPosition;
    }

    public override void Stop()
    {
        _isPlaying = false;
        if (isCache)
        {
            transform.localPosition = cachePos;
        }
        isCache = false;
    }

    protected override void OnUpdate(float deltaTime)
    {
        if (!_isPlaying)
            return;

        // Uses unscaled time instead of the passed delta, so timeScale and the fixed-step mode do
        // not change the shake rate, though isPaused still stops it.
        t += Time.unscaledDeltaTime;
        if (t >= shakeRate)
        {
            t = 0;
            float rad = Random.Range(0, Mathf.PI * 2);
            transform.localPosition = cachePos + new Vector3(lookX ? 0 : shakeRange * Mathf.Sin(rad), lookY ? 0 : shakeRange * Mathf.Cos(rad));
        }
    }
}
