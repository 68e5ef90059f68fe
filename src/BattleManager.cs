/*
 * Forwards each frame's Time.deltaTime to one registered callback; registering replaces any
 * previous callback, and removing clears it whichever callback is passed.
 */
using System;
using SLua;
using UnityEngine;

[CustomLuaClass]
public class BattleManager : MonoBehaviour
{
    public Action<float> OnUpdate;

    void Start()
    {

    }

    public void AddUpdateAction(Action<float> OnUpdateFunc)
    {
        OnUpdate = OnUpdateFunc;
    }

    public void RemoveUpdateAction(Action<float> OnUpdateFunc)
    {
        OnUpdate = null;
    }

    void Update()
    {
        if (OnUpdate != null)
        {
            OnUpdate(Time.deltaTime);
        }
    }
}
