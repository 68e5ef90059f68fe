/*
 * Each frame copies the target's local position plus offset onto this RectTransform; nothing moves
 * while target is unset.
 */
using UnityEngine;
using SLua;

[CustomLuaClass]
public class FollowGameObject : MonoBehaviour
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
            rt.localPosition = target.localPosition + offset;
        }
    }
}
