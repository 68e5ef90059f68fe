/*
 * Each frame sets this RectTransform's anchored position to 5% of the target's, so a target at
 * (200, -100) puts this at (10, -5); offset is not applied.
 */
using UnityEngine;
using SLua;

[CustomLuaClass]
public class FollowGameObjectMap : MonoBehaviour
{
    public RectTransform target;
    public Vector3 offset;
    RectTransform rt;
    void Awake()
    {
        rt = transform as RectTransform;
    }

    void Update ()
    {
        if(target)
        {
            rt.anchoredPosition = target.anchoredPosition * 0.05f;
        }
    }
}
