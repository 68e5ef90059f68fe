// Stand-in for the LeanTween plug-in (LTDescr): one running move along an LTBezierPath, stepped by LeanTween each frame.
using System;
using UnityEngine;

public class LTDescr
{
    public GameObject gameObject;
    public LTBezierPath path;
    public float time;
    public float passed;
    public bool isPaused;
    AnimationCurve ease;
    bool orientToPath;
    Action onComplete;

    public LTDescr setEase(AnimationCurve curve)
    {
        ease = curve;
        return this;
    }

    public LTDescr setOrientToPath(bool orient)
    {
        orientToPath = orient;
        return this;
    }

    public LTDescr setOnComplete(Action action)
    {
        onComplete = action;
        return this;
    }

    public LTDescr pause()
    {
        isPaused = true;
        return this;
    }

    public LTDescr resume()
    {
        isPaused = false;
        return this;
    }

    // Advances the move; true when it is over (finished, or its object is gone).
    internal bool Step(float dt)
    {
        if (gameObject == null)
            return true;
        if (isPaused)
            return false;
        passed += dt;
        float r = time > 0f ? Mathf.Clamp01(passed / time) : 1f;
        float e = ease != null ? ease.Evaluate(r) : r;
        Transform t = gameObject.transform;
        path.place(t, e);
        if (orientToPath)
        {
            Vector3 dir = path.point(e + 0.001f) - path.point(e - 0.001f);
            if (dir.sqrMagnitude > 0f)
                t.rotation = Quaternion.LookRotation(dir);
        }
        if (r < 1f)
            return false;
        if (onComplete != null)
            onComplete();
        return true;
    }
}
