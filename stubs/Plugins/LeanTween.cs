// Stand-in for the LeanTween plug-in (LeanTween): moves along Bezier paths, stepped each frame with Time.deltaTime
// by a hidden behaviour on a DontDestroyOnLoad object.
using System.Collections.Generic;
using UnityEngine;

public static class LeanTween
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();
    static Driver driver;

    static LeanTween()
    {
        EngineHost.onReset += () => tweens.Clear();
    }

    public static LTDescr move(GameObject gameObject, LTBezierPath path, float time)
    {
        if (driver == null)
        {
            GameObject go = new GameObject("~LeanTween");
            go.hideFlags = HideFlags.HideAndDontSave;
            Object.DontDestroyOnLoad(go);
            driver = go.AddComponent<Driver>();
        }
        LTDescr d = new LTDescr { gameObject = gameObject, path = path, time = time };
        tweens.Add(d);
        return d;
    }

    sealed class Driver : MonoBehaviour
    {
        void Update()
        {
            foreach (LTDescr d in tweens.ToArray())
            {
                if (tweens.Contains(d) && d.Step(Time.deltaTime))
                    tweens.Remove(d);
            }
        }
    }
}
