/*
 * Marks ReferGameObjects for Lua binding, and its own Awake does nothing.
 */
using SLua;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 不推荐使用序列化去访问引用
/// </summary>
[DisallowMultipleComponent]
[ExecuteInEditMode]
[CustomLuaClass]
public class SlothComponent : ReferGameObjects
{
    void Awake()
    {
    }
}
