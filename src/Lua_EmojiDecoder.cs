/*
 * Exposes EmojiDecoder to Lua, and unlike the component bindings it supplies a constructor so Lua
 * can create instances. EncodeEmoji is an instance call, with self in slot 1 and the text in slot
 * 2. ContainsEmoji and FinalFormatEmoji are static: their wrappers carry an _s suffix and read the
 * text from slot 1, because no receiver is passed. The static instance property has both a getter
 * and a setter.
 */
using System;
using UnityEngine;
using UnityEngine.UI;



public class Lua_EmojiDecoder : SLua.LuaObject
{

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int constructor(IntPtr l)
    {
        try
        {
            EmojiDecoder o;
            // The constructor returns 2 values, true and the new object, which Lua then holds as
            // its instance.
            o = new EmojiDecoder();
            pushValue(l, true);
            pushValue(l, o);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int EncodeEmoji(IntPtr l)
    {
        try
        {
            EmojiDecoder self = (EmojiDecoder)checkSelf(l);
            string a1;
            checkType(l, 2, out a1);
            // The result of EncodeEmoji is pushed after the success flag, so Lua receives it as
            // the call's value.
            var ret = self.EncodeEmoji(a1);
            pushValue(l, true);
            pushValue(l, ret);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int ContainsEmoji_s(IntPtr l)
    {
        try
        {
            string a1;
            // For a static call the first argument is in slot 1, not slot 2, because there is no
            // self.
            checkType(l, 1, out a1);
            var ret = EmojiDecoder.ContainsEmoji(a1);
            pushValue(l, true);
            pushValue(l, ret);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int FinalFormatEmoji_s(IntPtr l)
    {
        try
        {
            string a1;
            checkType(l, 1, out a1);
            var ret = EmojiDecoder.FinalFormatEmoji(a1);
            pushValue(l, true);
            pushValue(l, ret);
            return 2;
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
            pushValue(l, true);
            pushValue(l, EmojiDecoder.instance);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int set_instance(IntPtr l)
    {
        try
        {
            EmojiDecoder v;
            // The static setter still reads its value from slot 2, matching the slot the instance
            // setters use.
            checkType(l, 2, out v);
            EmojiDecoder.instance = v;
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
        getTypeTable(l, "EmojiDecoder");
        addMember(l, EncodeEmoji);
        addMember(l, ContainsEmoji_s);
        addMember(l, FinalFormatEmoji_s);
        addMember(l, "instance", get_instance, set_instance, false);
        // Here a constructor is passed instead of null, and no base type is named.
        createTypeMetatable(l, constructor, typeof(EmojiDecoder));
    }
}
