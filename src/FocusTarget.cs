/*
 * Tweens a camera rig toward a target and back. StartFocus moves this transform to offset and
 * rotation, and moves focusTrans to the target's local position plus TransOffset. StopFocus
 * returns both to the poses saved in OnEnable. A coroutine advances tweenDelta from 0 to 1 over
 * focusTime. LateUpdate interpolates from the poses captured in StartTween, then snaps to the end
 * and fires finishCallBack.
 */
using System.Collections;
using SLua;
using UnityEngine;

[CustomLuaClass]
public class FocusTarget : MonoBehaviour
{
    bool playing = false;
    public GameObject target;
    public Vector3 offset = Vector3.zero;
    public Vector3 rotation = Vector3.zero;

    //镜头要显示用的transform
    public GameObject focusTrans;
    public Vector3 TransOffset = Vector3.zero;

    public float focusTime = 1;
    float tweenDelta = 0;

    float maxTweenDelta = 40;
    float minTweenDelta = 1;

    Coroutine curCor = null;

    public System.Action<FocusTarget> finishCallBack;

    Vector3 initTransPos;

    void Awake()
    {
    }

    void OnEnable()
    {
        // focusTrans must be assigned before enabling, because its position is read here as the
        // rest pose.
        target = null;
        playing = false;
        initPos = transform.localPosition;
        initAngle = transform.localRotation;
        initTransPos = focusTrans.transform.localPosition;
    }

    Vector3 initPos;
    Quaternion initAngle;

    public void StartFocus(GameObject t)
    {
        target = t;

        // A null target moves nothing, and any running tween continues.
        if (target == null)
        {
            return;
        }

        // offset and rotation are local values for this transform, not relative to the target.
        StartTween(offset, Quaternion.Euler(rotation), target.transform.localPosition + TransOffset);
    }

    public void StopFocus()
    {
        StartTween(initPos, initAngle, initTransPos);
    }

    void OnDisable()
    {
    }

    Vector3 startTransPos;
    Vector3 startPos;
    Vector3 toPos;
    Vector3 toTransPos;

    Quaternion startA;
    Quaternion toA;

    public void StartTween(Vector3 toPos_, Quaternion toAngle_, Vector3 toTransPos_)
    {
        // A new tween replaces the old one and starts from the current pose, so an interrupted
        // move continues smoothly.
        if (curCor != null)
        {
            StopCoroutine(curCor);
        }

        startPos = transform.localPosition;
        startTransPos = focusTrans.transform.localPosition;

        toPos = toPos_;
        toTransPos = toTransPos_;

        startA = transform.localRotation;
        toA = toAngle_;

        curCor = StartCoroutine(YieldTweenDelta(minTweenDelta, maxTweenDelta));

        playing = true;
    }

    IEnumerator YieldTweenDelta(float from, float to)
    {
        float startTm = Time.time;

        while (true)
        {
            // Fraction of focusTime elapsed. For example, 0.25 seconds into a 1-second focus gives
            // 0.25, and the value is clamped at 1.
            float v = (Time.time - startTm) / focusTime;
            if (v > 1)
                v = 1;

            tweenDelta = v;

            if (v == 1)
            {
                break;
            }
            yield return new WaitForEndOfFrame();
        }
    }

    public void StopTween()
    {
        // Stopping leaves both transforms where they are. playing is cleared only if a coroutine
        // was recorded.
        if (curCor != null)
        {
            StopCoroutine(curCor);
            curCor = null;
            playing = false;
        }
    }

    void LateUpdate()
    {
        if (!playing)
        {
            return;
        }

        // The coroutine clamps the value to exactly 1, so this check is reliable.
        if (tweenDelta == 1)
        {
            transform.localPosition = toPos;
            transform.localRotation = toA;
            focusTrans.transform.localPosition = toTransPos;
            playing = false;
            // Fires on every completed tween, including the return from StopFocus.
            if (finishCallBack != null)
                finishCallBack(this);
        }
        else
        {
            float v = tweenDelta;
            transform.localPosition = Vector3.Lerp(startPos, toPos, v);

            // Rotation is interpolated only when the start and end rotations differ.
            if (!startA.Equals(toA))
            {
                transform.localRotation = Quaternion.Lerp(startA, toA, v);
            }

            focusTrans.transform.localPosition = Vector3.Lerp(startTransPos, toTransPos, v);
        }
    }
}
