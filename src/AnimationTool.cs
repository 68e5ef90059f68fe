/*
 * Static helpers that animate GameObjects by reusing or attaching tween components, plus the
 * global switches that every TrunkAnimation reads each frame. Each Yield method gets the component
 * through CheckComponent, sets from, to and duration, and runs its YieldPlay on the singleton
 * instance; it then destroys, hides or leaves the object shown. The matching non-yield method only
 * starts that coroutine on the instance, so deactivating the target does not stop it. Wait builds
 * timed pauses from the countdown inherited from TrunkAnimation.
 */
using UnityEngine;
using System.Collections;

public class AnimationTool : TrunkAnimation, ISington
{
    static AnimationTool _instance;

    /// <summary>
    /// Resolved through SingtonMng on each access; every coroutine below is started on this object.
    /// </summary>
    static AnimationTool instance
    {
        get
        {
            return SingtonMng.GetMono<AnimationTool>();
        }
    }

    public static bool isAutoBite = true;

    /// <summary>
    /// Multiplies the per-frame delta of every TrunkAnimation whose isReceiveTimeScale is set, so
    /// 0.5 plays them at half speed.
    /// </summary>
    public static float timeScale = 1;

    public static float realtimeSinceStartup = 0;

    static long waitId;

    /// <summary>
    /// Each call takes a fresh id from waitId and counts it down in the instance's Update, so with
    /// the default receive flags the wait runs in animation time: it stretches with timeScale and
    /// stalls while isPaused is set.
    /// </summary>
    public static IEnumerator Wait(float time)
    {
        yield return instance.StartCoroutine(instance.WaitTime(time, ++waitId));
    }

    /// <summary>
    /// When true, TrunkAnimation.Update uses Unity's frame delta; when false it steps a fixed gap
    /// per frame, capped by the real delta if isFixedUnRealTime is set.
    /// </summary>
    public static bool isRealTime = true;
    public static bool isFixedUnRealTime = false;
    public static bool isPaused = false;

    public static void TranslateTo(Transform t, Vector3 p)
    {
        t.localPosition = p;
    }
    public static void TranslateTo(GameObject o, Vector3 p)
    {
        TranslateTo(o.transform, p);
    }
    public static void RotateTo(Transform t, Vector3 p)
    {
        t.localEulerAngles = p;
    }
    public static void RotateTo(GameObject o, Vector3 p)
    {
        RotateTo(o.transform, p);
    }
    /// <summary>
    /// Sets the alpha of the object's CanvasGroup when it has one, otherwise of every graphic under it.
    /// </summary>
    public static void SetObjectAlpha(GameObject o, float alpha)
    {
        var group = o.GetComponent<CanvasGroup>();
        if (group != null)
        {
            group.alpha = alpha;
            return;
        }
        // The true argument includes inactive children, so hidden graphics also take the new
        // alpha.
        foreach (var graphic in o.GetComponentsInChildren<UnityEngine.UI.Graphic>(true))
        {
            Color c = graphic.color;
            c.a = alpha;
            graphic.color = c;
        }
    }


    /// <summary>
    /// The object is activated first because its Update, which advances the animation, only runs on
    /// an active object.
    /// </summary>
    public static IEnumerator YieldPlayNDestroy(TrunkAnimation script)
    {
        if (script == null)
            yield break;

        script.gameObject.SetActive(true);
        yield return instance.StartCoroutine(script.YieldPlay());

        GameObject.Destroy(script.gameObject);
    }

    public static IEnumerator YieldPlayNHide(TrunkAnimation script)
    {
        if (script == null)
            yield break;

        script.gameObject.SetActive(true);
        yield return instance.StartCoroutine(script.YieldPlay());

        script.gameObject.SetActive(false);
    }

    public static IEnumerator YieldPlayNShow(TrunkAnimation script)
    {
        if (script == null)
            yield break;

        script.gameObject.SetActive(true);
        yield return instance.StartCoroutine(script.YieldPlay());
    }

    public static IEnumerator YieldDestroyObjectWithAlpha(GameObject o, float duration)
    {
        if (o == null)
            yield break;

        AlphaAnimation a = CheckComponent<AlphaAnimation>(o) as AlphaAnimation;
        a.from = 1;
        a.to = 0;
        a.duration = duration;

        yield return instance.StartCoroutine(YieldPlayNDestroy(a));
    }
    public static void DestroyObjectWithAlpha(GameObject o, float duration)
    {
        instance.StartCoroutine(YieldDestroyObjectWithAlpha(o, duration));
    }

    public static IEnumerator YieldDestroyObjectWithScale(GameObject o, float duration, float from, float to)
    {
        if (o == null)
            yield break;

        ScaleAnimation a = CheckComponent<ScaleAnimation>(o) as ScaleAnimation;
        // Scale helpers take x and y from the arguments and keep z at 1.
        a.from = new Vector3(from, from, 1f);
        a.to = new Vector3(to, to, 1);
        a.duration = duration;

        yield return instance.StartCoroutine(YieldPlayNDestroy(a));
    }
    public static void DestroyObjectWithScale(GameObject o, float duration, float from, float to)
    {
        instance.StartCoroutine(YieldDestroyObjectWithScale(o, duration, from, to));
    }

    public static IEnumerator YieldHideObjectWithAlpha(GameObject o, float duration)
    {
        if (o == null)
            yield break;

        AlphaAnimation a = CheckComponent<AlphaAnimation>(o) as AlphaAnimation;
        a.from = 1;
        a.to = 0;
        a.duration = duration;
        yield return instance.StartCoroutine(YieldPlayNHide(a));

        // Restores full alpha after hiding, so the object does not come back at the tween's end
        // value of 0 when it is next activated.
        SetObjectAlpha(a.gameObject, 1);
    }
    public static void HideObjectWithAlpha(GameObject o, float duration)
    {
        instance.StartCoroutine(YieldHideObjectWithAlpha(o, duration));
    }

    public static IEnumerator YieldShowObjectWithAlpha(GameObject o, float duration)
    {
        if (o == null)
            yield break;

        AlphaAnimation a = CheckComponent<AlphaAnimation>(o) as AlphaAnimation;
        a.from = 0;
        a.to = 1;
        a.duration = duration;
        yield return instance.StartCoroutine(YieldPlayNShow(a));
    }
    public static void ShowObjectWithAlpha(GameObject o, float duration)
    {
        instance.StartCoroutine(YieldShowObjectWithAlpha(o, duration));
    }


    public static IEnumerator YieldHideObjectWithScale(GameObject o, float duration, float from, float to)
    {
        if (o == null)
            yield break;

        ScaleAnimation a = CheckComponent<ScaleAnimation>(o) as ScaleAnimation;
        a.from = new Vector3(from, from, 1f);
        a.to = new Vector3(to, to, 1);
        a.duration = duration;
        yield return instance.StartCoroutine(YieldPlayNHide(a));
        // Resets the scale to from, so a later show starts at the original size rather than the
        // shrunk end value.
        o.transform.localScale = new Vector3(from, from, 1);
    }
    public static void HideObjectWithScale(GameObject o, float duration, float from, float to)
    {
        instance.StartCoroutine(YieldHideObjectWithScale(o, duration, from, to));
    }

    public static IEnumerator YieldShowObjectWithScale(GameObject o, float duration, float from, float to)
    {
        if (o == null)
            yield break;

        ScaleAnimation a = CheckComponent<ScaleAnimation>(o) as ScaleAnimation;
        a.from = new Vector3(from, from, 1f);
        a.to = new Vector3(to, to, 1);
        a.duration = duration;
        yield return instance.StartCoroutine(YieldPlayNShow(a));
    }
    public static void ShowObjectWithScale(GameObject o, float duration, float from, float to)
    {
        instance.StartCoroutine(YieldShowObjectWithScale(o, duration, from, to));
    }

    public static IEnumerator YieldScale(GameObject o, float duration, float to, float from = -1)
    {
        if (o == null)
            yield break;

        ScaleAnimation a = CheckComponent<ScaleAnimation>(o) as ScaleAnimation;

        // -1 means no start was given, so the current x scale is used. Example: localScale.x 0.8
        // with to 1 gives from (0.8, 0.8, 1) and to (1, 1, 1).
        if (from == -1)
            from = o.transform.localScale.x;

        a.from = new Vector3(from, from, 1f);
        a.to = new Vector3(to, to, 1);
        a.duration = duration;

        yield return instance.StartCoroutine(a.YieldPlay());
    }

    public static void Scale(GameObject o, float duration, float to, float from = -1)
    {
        instance.StartCoroutine(YieldScale(o, duration, to, from));
    }

    public static IEnumerator YieldAlpha(GameObject o, float duration, float from, float to)
    {
        if (o == null)
            yield break;

        AlphaAnimation a = CheckComponent<AlphaAnimation>(o) as AlphaAnimation;
        a.from = from;
        a.to = to;
        a.duration = duration;
        yield return instance.StartCoroutine(a.YieldPlay());
    }

    /// <summary>
    /// Unlike YieldAlpha, this stops the reused component's tween before changing its values, then
    /// starts it without waiting.
    /// </summary>
    public static void Alpha(GameObject o, float duration, float from, float to)
    {
        if (o == null)
            return;

        AlphaAnimation a = CheckComponent<AlphaAnimation>(o) as AlphaAnimation;
        a.Stop(0);
        a.from = from;
        a.to = to;
        a.duration = duration;
        a.Play();
    }

    /// <summary>
    /// Returns the first component of type T, adding one if none exists, so repeated calls
    /// reconfigure the same tween; callers cast the result with as.
    /// </summary>
    public static Component CheckComponent<T>(GameObject o)
    {
        Component com = o.GetComponent(typeof(T));
        if (com == null)
        {
            com = o.AddComponent(typeof(T));
        }
        return com;
    }

    #region 初始化
    public void SingtonInit()
    {
    }
    #endregion
}
