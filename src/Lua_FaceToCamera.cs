/*
 * Binds FaceToCamera to Lua. SetCamera, OnEnable and OnDisable become callable methods, and
 * toCamera and forceMainCamera become read/write instance properties. Method wrappers push only
 * true, while getters push true and then the field value. reg links the metatable to MonoBehaviour
 * and exposes no constructor.
 */
using System;
using UnityEngine;

using UnityEngine.UI;


public class Lua_FaceToCamera : SLua.LuaObject
{

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int SetCamera(IntPtr l)
    {
        try
        {
            FaceToCamera self = (FaceToCamera)checkSelf(l);
            Camera a1;
            checkType(l, 2, out a1);
            // The Camera from slot 2 goes through SetCamera, which is a separate path from
            // assigning toCamera directly.
            self.SetCamera(a1);
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int OnEnable(IntPtr l)
    {
        try
        {
            FaceToCamera self = (FaceToCamera)checkSelf(l);
            // From Lua this is a plain method call: it runs the method body but does not change
            // the component's enabled state.
            self.OnEnable();
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int OnDisable(IntPtr l)
    {
        try
        {
            FaceToCamera self = (FaceToCamera)checkSelf(l);
            // As with OnEnable, this runs the body directly and leaves the component's enabled
            // flag as it is.
            self.OnDisable();
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int get_toCamera(IntPtr l)
    {
        try
        {
            FaceToCamera self = (FaceToCamera)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.toCamera);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int set_toCamera(IntPtr l)
    {
        try
        {
            FaceToCamera self = (FaceToCamera)checkSelf(l);
            Camera v;
            checkType(l, 2, out v);
            // The field is written directly, without going through SetCamera.
            self.toCamera = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int get_forceMainCamera(IntPtr l)
    {
        try
        {
            FaceToCamera self = (FaceToCamera)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.forceMainCamera);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int set_forceMainCamera(IntPtr l)
    {
        try
        {
            FaceToCamera self = (FaceToCamera)checkSelf(l);
            bool v;
            checkType(l, 2, out v);
            // The bool is stored as given, and nothing else is updated in this setter.
            self.forceMainCamera = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }




    static public void reg(IntPtr l)
    {
        getTypeTable(l, "FaceToCamera");
        addMember(l, SetCamera);
        addMember(l,OnEnable);
        addMember(l, OnDisable);
        // true registers both properties as instance members, each with a getter and a setter.
        addMember(l, "toCamera", get_toCamera, set_toCamera, true);
        addMember(l, "forceMainCamera", get_forceMainCamera, set_forceMainCamera, true);
        createTypeMetatable(l, null, typeof(FaceToCamera),typeof(MonoBehaviour));
    }
}
