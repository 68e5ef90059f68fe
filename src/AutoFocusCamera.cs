/*
 * Moves this object every LateUpdate so its x sits midway across the registered objects' x
 * positions plus offset.x, and its z at minus that spread. StartTween slows the follow so the
 * object eases toward the target; StopTween ramps the rate back up over two seconds, after which
 * it snaps to the target again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SLua;
[CustomLuaClass]
public class AutoFocusCamera : MonoBehaviour {

    private float tweenDelta;
    private Coroutine curCor;
    public bool lockX;
    public bool lockZ;

    void Awake()
    {
        // Starting at the maximum makes LateUpdate snap straight to the target.
        tweenDelta = maxTweenDelta;
    }

    public void StartTween()
    {
        if (curCor != null)
        {
            StopCoroutine(curCor);
        }
        tweenDelta = minTweenDelta;
    }

    IEnumerator YieldTweenDelta(float from ,float to)
    {
        var start = Time.time;
        while (true)
        {
            // Halving the elapsed time spreads the ramp over two seconds; clamping t to 1 makes
            // Lerp return exactly to, which ends the loop and lets LateUpdate snap again.
            var t = (Time.time - start) / 2;
            if(t > 1) { t = 1; }
            tweenDelta = Mathf.Lerp(from, to, t);
            if (t == 1)
            {
                break;
            }
            yield return new WaitForEndOfFrame();
        }
    }

    public void StopTween()
    {
        if(curCor != null)
        {
            StopCoroutine(curCor);
        }
        curCor = StartCoroutine(YieldTweenDelta(minTweenDelta, maxTweenDelta));
    }

    public void SetObj(GameObject o)
    {
        objs.Add(o);
    }

    public void RemoveObj(GameObject o)
    {
        objs.Remove(o);
    }

    public bool playing = true;

    List<GameObject> objs = new List<GameObject>();

    public Vector3 offset = Vector3.zero;

    float maxTweenDelta = 40f;
    float minTweenDelta = 1f;

    void LateUpdate()
    {
        if (!playing || objs.Count == 0) { return;}
        var pos = Vector3.zero;
        var max = Vector3.one * int.MinValue;
        var min = Vector3.one * int.MaxValue;
        for (var i = 0; i < objs.Count; i++)
        {
            var p = objs[i].transform.position;
            min.x = Mathf.Min(min.x, p.x);
            max.x = Mathf.Max(max.x, p.x);
        }
        pos = transform.position;
        if (!lockX)
            pos.x = (max.x + min.x) / 2 + offset.x;
        if (!lockZ)
            pos.z = (min.x - max.x);

        if (tweenDelta == maxTweenDelta)
        {
            transform.position = pos;
        }
        else
        {
            // With tweenDelta 1 the blend weight is 1/40, so the object closes 2.5% of the
            // remaining gap each frame.
            var p = tweenDelta / maxTweenDelta;
            transform.position = transform.position * (1f - p) + pos * p;
        }
    }
}
