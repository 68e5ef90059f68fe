/*
 * Sits at the top of the native bridge chain and is the component that NativeExtension.instance
 * actually creates. It answers Login, Logout and Pay, plus the sdk_value and social_type values,
 * and passes every other name down to NativeExtension and then NativeExtensionBase. Login and
 * Logout finish at once by calling the Lua callback they were given. The public string methods
 * relay a native message to a Lua function held in a field.
 */
using UnityEngine;
using SLua;
public class NativeExtensionPlugin : NativeExtension
{
    LuaFunction loginCallback;
    LuaFunction payCallback;

    LuaFunction errorCallback;

    public override object GetValueNative(string name)
    {
        switch (name)
        {
            // Replaces the base's 0 for sdk_value with 1. social_type is answered only at this
            // level, with 0.
            case "sdk_value":
                return 1;
            case "social_type": 
                return 0;
            default:
                return base.GetValueNative(name);
        }
    }
    public override bool isFuncNative(string name)
    {
        return base.isFuncNative(name);
    }

    public override object TryCallNative(string method, params object[] args)
    {
        switch (method)
        {
            // args[0] and args[1] must be LuaFunction values, though either may be null.
            case "Login":
                {
                    Login((LuaFunction)args[0], (LuaFunction)args[1]);
                    break;
                }
            case "Logout":
                {
                    // Calls the supplied Lua function at once with no arguments; a null args[0]
                    // throws here.
                    LuaFunction luaCallback = (LuaFunction)args[0];
                    luaCallback.call();
                    break;
                }
            case "Pay":
                break;
            default:
                return base.TryCallNative(method, args);
        }
        return null;
    }

    //==========================与原生script 交互部分==============================
    /// <summary>
    /// 登录成功接口。
    /// </summary>
    public void LoginCallback(string msg)
    {
        Debug.Log("LoginCallback ->" + msg);
        loginCallback.call(msg);
    }

    /// <summary>
    /// 登陆失败接口
    /// </summary>
    /// <param name="msg">失败类型</param>
    public void ErrorCallback(string msg)
    {
        Debug.Log("LoginCallback ->" + msg);
        errorCallback.call(msg);
    }

    public void PayCallback(string msg)
    {
        Debug.Log("PayCallback ->" + msg);
        payCallback.call(msg);
    }

    //========================================与原生script 交互部分========================================
    private void Login(
        LuaFunction loginCallback,
        LuaFunction errorCallback)
    {
        // Reports success immediately by calling loginCallback with no arguments.
        if (loginCallback != null)
        {
            loginCallback.call();
        }
    }

    private void Pay(
        string productIdentifier,
        string price,
        string serverID,
        string roleID,
        string roleName,
        string roleLevel,
        string numOfCoins,
        string outOrderID,
        string extendParam,
        LuaFunction payCallback)
    {
    }
}
