/*
 * Gives static entry points that route every call to one lazily created NativeExtensionPlugin
 * component on a GameObject named Receiver, which survives scene loads. The first access builds it
 * and later accesses reuse it. TryCall, GetValue and IsFunc therefore all dispatch through the
 * plugin's override chain, down to NativeExtensionBase.
 */
using UnityEngine;
using System.Security.Cryptography;

using SLua;

[CustomLuaClass]
public partial class NativeExtension : NativeExtensionBase
{
    #region Static
    protected static NativeExtension _instance = null;
    public static NativeExtension instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject go = new GameObject("Receiver");
                GameObject.DontDestroyOnLoad(go);
                _instance = go.AddComponent<NativeExtensionPlugin>();
            }
            return _instance;
        }
    }

    public static object TryCall(string method, params object[] args)
    {
        return instance.TryCallNative(method, args);
    }

    public static object GetValue(string name)
    {
        return instance.GetValueNative(name);
    }
    public static bool IsFunc(string funcName)
    {
        return instance.isFuncNative(funcName);
    }
    #endregion

}
