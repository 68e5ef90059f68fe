/*
 * Exposes two text-measuring methods of EmojiRichText to Lua. Each wrapper reads self from slot 1
 * and the string from slot 2; GetTextSize also reads two floats from slots 3 and 4. Each then
 * pushes true followed by the result. reg registers both wrappers and names RichText as the base
 * type.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


public class Lua_EmojiRichText : SLua.LuaObject
{

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int GetTextHeight(IntPtr l)
    {
        try
        {
            EmojiRichText self = (EmojiRichText)checkSelf(l);
            string a1;
            checkType(l, 2, out a1);
            // Only the string in slot 2 is passed; the measured height comes back as the second
            // return value.
            var ret = self.GetTextHeight(a1);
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
    static public int GetTextSize(IntPtr l)
    {
        try
        {
            EmojiRichText self = (EmojiRichText)checkSelf(l);
            string a1;
            checkType(l, 2, out a1);
            float a2;
            checkType(l, 3, out a2);
            float a3;
            checkType(l, 4, out a3);
            // GetTextSize receives its arguments in slot order: the text, then the float from slot
            // 3, then the float from slot 4.
            var ret = self.GetTextSize(a1, a2, a3);
            pushValue(l, true);
            pushValue(l, ret);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }








    static public void reg(IntPtr l)
    {
        getTypeTable(l, "EmojiRichText");
        addMember(l, GetTextHeight);
        // RichText is given as the base type, and the null constructor means Lua cannot create
        // this component.
        addMember(l, GetTextSize);        createTypeMetatable(l, null, typeof(EmojiRichText), typeof(RichText));
    }
}
