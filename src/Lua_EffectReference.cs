/*
 * Binds EffectReference to Lua, exposing SetChildrenActive and a set of fields as instance
 * properties. Getters read self from slot 1 and return 2 values, true followed by the field.
 * Setters read the new value from slot 2, assign it, and return only true. In reg each property
 * names its getter and setter, with null marking the direction Lua cannot use: createEvent is
 * write-only, while instance, childrenAnimator and childrenAnimation are read-only. The metatable
 * takes MonoBehaviour as its base type and has no constructor.
 */
using System;
using UnityEngine;

public class Lua_EffectReference : SLua.LuaObject
{


    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int SetChildrenActive(IntPtr l)
    {
        try
        {
            EffectReference self = (EffectReference)checkSelf(l);
            bool a1;
            // The bool in slot 2 is passed straight to SetChildrenActive with no further checks.
            checkType(l, 2, out a1);
            self.SetChildrenActive(a1);
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int get_refer(IntPtr l)
    {
        try
        {
            EffectReference self = (EffectReference)checkSelf(l);
            pushValue(l, true);
            // The field is pushed as it stands, and SLua converts the GameObject reference for
            // Lua.
            pushValue(l, self.refer);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int set_refer(IntPtr l)
    {
        try
        {
            EffectReference self = (EffectReference)checkSelf(l);
            GameObject v;
            // Property setters find the assigned value in slot 2, because slot 1 holds the object
            // being indexed.
            checkType(l,2,out v);
            self.refer = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int get__instance(IntPtr l)
    {
        try
        {
            EffectReference self = (EffectReference)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self._instance);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int set__instance(IntPtr l)
    {
        try
        {
            EffectReference self = (EffectReference)checkSelf(l);
            GameObject v;
            checkType(l, 2, out v);
            // _instance and instance are registered as separate members. This setter writes
            // _instance only; instance has no Lua setter at all.
            self._instance = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int set_createEvent(IntPtr l)
    {
        try
        {
            EffectReference self = (EffectReference)checkSelf(l);
            Action v;
            // Besides the delegate, checkDelegate returns an operation code: 0 replaces
            // createEvent outright, 1 appends v with +=, and 2 removes v with -=. Any other code
            // leaves the event unchanged, yet the call still reports success.
            int op = SLua.LuaDelegation.checkDelegate(l, 2, out v);
            if (op == 0) self.createEvent = v;
            else if (op == 1) self.createEvent += v;
            else if (op == 2) self.createEvent -= v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int get_delay(IntPtr l)
    {
        try
        {
            EffectReference self = (EffectReference)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.delay);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int set_delay(IntPtr l)
    {
        try
        {
            EffectReference self = (EffectReference)checkSelf(l);
            float v;
            checkType(l, 2, out v);
            // delay is stored exactly as given, since no range check happens here. A zero or
            // negative value reaches EffectReference unchanged.
            self.delay = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int get_isForceLayer(IntPtr l)
    {
        try
        {
            EffectReference self = (EffectReference)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.isForceLayer);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int set_isForceLayer(IntPtr l)
    {
        try
        {
            EffectReference self = (EffectReference)checkSelf(l);
            bool v;
            checkType(l, 2, out v);
            // The flag is assigned directly and nothing else is updated. Any effect on layers
            // depends on how EffectReference reads it.
            self.isForceLayer = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int get_layerName(IntPtr l)
    {
        try
        {
            EffectReference self = (EffectReference)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.layerName);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int set_layerName(IntPtr l)
    {
        try
        {
            EffectReference self = (EffectReference)checkSelf(l);
            string v;
            checkType(l, 2, out v);
            self.layerName = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int get_instance(IntPtr l)
    {
        try
        {
            EffectReference self = (EffectReference)checkSelf(l);
            pushValue(l, true);
            // instance is exposed for reading only. Its value is pushed as EffectReference returns
            // it, separate from the settable _instance.
            pushValue(l, self.instance);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int get_childrenAnimator(IntPtr l)
    {
        try
        {
            EffectReference self = (EffectReference)checkSelf(l);
            pushValue(l, true);
            // childrenAnimator and childrenAnimation are pushed as whatever types EffectReference
            // declares, and Lua cannot assign them.
            pushValue(l, self.childrenAnimator);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int get_childrenAnimation(IntPtr l)
    {
        try
        {
            EffectReference self = (EffectReference)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.childrenAnimation);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }






    static public void reg(IntPtr l)
    {
        // All later addMember calls add to the "EffectReference" type table selected here.
        getTypeTable(l, "EffectReference");
        addMember(l, SetChildrenActive);
        // The trailing true registers these as instance members, so Lua reaches them through an
        // object rather than through the type table.
        addMember(l, "refer", get_refer, set_refer, true);
        addMember(l, "_instance", get__instance, set__instance, true);
        // A null getter means Lua cannot read createEvent. It can only assign, add or remove
        // handlers, and every one of these goes through set_createEvent.
        addMember(l, "createEvent", null, set_createEvent, true);
        addMember(l, "delay", get_delay, set_delay, true);
        addMember(l, "isForceLayer", get_isForceLayer, set_isForceLayer, true);
        addMember(l, "layerName", get_layerName, set_layerName, true);
        addMember(l, "instance", get_instance, null, true);
        addMember(l, "childrenAnimator", get_childrenAnimator, null, true);
        addMember(l, "childrenAnimation", get_childrenAnimation, null, true);
        // The metatable gets no constructor, so Lua cannot create an EffectReference directly.
        createTypeMetatable(l, null, typeof(EffectReference), typeof(MonoBehaviour));
    }
}
