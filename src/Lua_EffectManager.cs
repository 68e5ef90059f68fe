/*
 * Exposes the EffectManager component to Lua through SLua. Each static wrapper takes the receiver
 * from stack slot 1 and the call's arguments from slot 2 onward, converts them to C# types, calls
 * the matching EffectManager method, and reports back by pushing true. reg must run against a live
 * Lua state: it opens the "EffectManager" type table, attaches every wrapper plus the static
 * Instance property, and then builds the metatable with MonoBehaviour as base type. An exception
 * during conversion or during the call is turned into a Lua error by error(l, e), so it never
 * unwinds into native code.
 */
using System;

using UnityEngine;


public class Lua_EffectManager : SLua.LuaObject
{

    /// <summary>
    /// The attribute lets this static method be handed to native Lua as a callback. The int
    /// returned is the number of values left on the stack for the caller, here only the success
    /// flag true.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int SingtonInit(IntPtr l)
    {
        try
        {
            // checkSelf reads the receiver from slot 1, as a Lua colon call supplies it. A failed
            // cast throws and is routed to the catch below.
            EffectManager self = (EffectManager)checkSelf(l);
            self.SingtonInit();
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int PlayEffects(IntPtr l)
    {
        try
        {
            EffectManager self = (EffectManager)checkSelf(l);
            EffectInfo[] a1;
            // Slots follow the Lua call order: 2 holds the effect array, 3 and 4 the two roles,
            // and 5 the callback. Reordering the C# parameters means renumbering these reads.
            checkArray(l, 2, out a1);
            BattleRole a2;
            checkType(l, 3, out a2);
            BattleRole a3;
            checkType(l, 4, out a3);
            System.Action a4;
            // checkDelegate wraps the Lua function in slot 5 as a System.Action, so EffectManager
            // can call back into Lua when it invokes it.
            SLua.LuaDelegation.checkDelegate(l, 5, out a4);
            self.PlayEffects(a1, a2,a3, a4);
            pushValue(l, true);
            return 1;
        }
        catch(Exception e)
        {
            return error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int PlayEffectsDelay(IntPtr l)
    {
        try
        {
            EffectManager self = (EffectManager)checkSelf(l);
            EffectInfo[] a1;
            checkArray(l, 2, out a1);
            BattleRole a2;
            checkType(l, 3, out a2);
            BattleRole a3;
            checkType(l, 4, out a3);
            float a4;
            // The extra float sits in slot 5, which pushes the callback down to slot 6; each added
            // parameter shifts every later slot by one.
            checkType(l, 5, out a4);
            System.Action a5;
            SLua.LuaDelegation.checkDelegate(l, 6, out a5);
            self.PlayEffectsDelay(a1, a2, a3, a4, a5);
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int PlayEffectsOffset(IntPtr l)
    {
        try
        {
            EffectManager self = (EffectManager)checkSelf(l);
            EffectInfo[] a1;
            checkArray(l, 2, out a1);
            BattleRole a2;
            checkType(l, 3, out a2);
            BattleRole a3;
            checkType(l, 4, out a3);
            float a4;
            checkType(l, 5, out a4);
            Vector3 a5;
            // In this overload the Vector3 comes from slot 6, which moves the callback to slot 7.
            checkType(l, 6, out a5);
            System.Action a6;
            SLua.LuaDelegation.checkDelegate(l, 7, out a6);
            self.PlayEffectsOffset(a1, a2, a3, a4, a5, a6);
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int PlayEffectOffset(IntPtr l)
    {
        try
        {
            EffectManager self = (EffectManager)checkSelf(l);
            EffectInfo a1;
            // A single EffectInfo is read with checkType, whereas the plural overloads read an
            // array with checkArray.
            checkType(l, 2, out a1);
            BattleRole a2;
            checkType(l, 3, out a2);
            BattleRole a3;
            checkType(l, 4, out a3);
            float a4;
            checkType(l, 5, out a4);
            Vector3 a5;
            checkType(l, 6, out a5);
            System.Action a6;
            SLua.LuaDelegation.checkDelegate(l, 7, out a6);
            self.PlayEffectOffset(a1, a2, a3, a4, a5, a6);
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int PlayEffect(IntPtr l)
    {
        try
        {
            EffectManager self = (EffectManager)checkSelf(l);
            EffectInfo a1;
            checkType(l, 2, out a1);
            BattleRole a2;
            checkType(l, 3, out a2);
            BattleRole a3;
            checkType(l, 4, out a3);
            // This overload takes no callback, so nothing here calls back into Lua.
            self.PlayEffect(a1, a2, a3);
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public  int PlayAt(IntPtr l)
    {
        try
        {
            EffectManager self = (EffectManager)checkSelf(l);
            GameObject a1;
            checkType(l, 2, out a1);
            BattleRole a2;
            checkType(l, 3, out a2);
            self.PlayAt(a1, a2);
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public  int PlayByName(IntPtr l)
    {
        try
        {
            EffectManager self = (EffectManager)checkSelf(l);
            string a1;
            checkType(l, 2, out a1);
            BattleRole a2;
            checkType(l, 3, out a2);
            BattleRole a3;
            checkType(l, 4, out a3);
            self.PlayByName(a1, a2,a3);
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int get_Instance(IntPtr l)
    {
        try
        {
            // This getter is static and needs no receiver, so there is no checkSelf. It returns 2
            // values: the success flag first, then the singleton.
            pushValue(l, true);
            pushValue(l, EffectManager.Instance);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    static public void reg(IntPtr l)
    {
        // getTypeTable selects the table named "EffectManager", and the addMember calls that
        // follow add their functions to it.
        getTypeTable(l, "EffectManager");
        addMember(l, SingtonInit);
        addMember(l, PlayEffects);
        addMember(l, PlayEffectsDelay);
        addMember(l, PlayEffectsOffset);
        addMember(l, PlayEffectOffset);
        addMember(l, PlayEffect);
        addMember(l, PlayAt);
        addMember(l, PlayByName);
        // The trailing false registers Instance as static, and the null setter leaves it read-only
        // from Lua.
        addMember(l, "Instance", get_Instance, null, false);
        // The null constructor means Lua cannot create an EffectManager directly. MonoBehaviour is
        // passed as the base type of the new metatable.
        createTypeMetatable(l, null, typeof(EffectManager),typeof(UnityEngine.MonoBehaviour));
    }
}
