// Stand-in for SLua (LuaInterface.LuaDLL): P/Invoke into Debian's Lua 5.1 (liblua5.1.so.0),
// plus the callback delegate type and the AOT callback attribute the bindings carry.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

namespace LuaInterface
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate int LuaCSFunction(IntPtr l);

    [AttributeUsage(AttributeTargets.Method)]
    public class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type t) { }
    }

    public static class LuaDLL
    {
        const string DLL = "liblua5.1.so.0";
        public const int LUA_REGISTRYINDEX = -10000;
        public const int LUA_GLOBALSINDEX = -10002;
        public const int LUA_MULTRET = -1;
        public const int LUA_TNONE = -1, LUA_TNIL = 0, LUA_TBOOLEAN = 1, LUA_TLIGHTUSERDATA = 2, LUA_TNUMBER = 3,
            LUA_TSTRING = 4, LUA_TTABLE = 5, LUA_TFUNCTION = 6, LUA_TUSERDATA = 7, LUA_TTHREAD = 8;

        // Every delegate handed to Lua stays referenced here, so its native thunk stays valid.
        static readonly List<Delegate> keepAlive = new List<Delegate>();

        [DllImport(DLL)] public static extern IntPtr luaL_newstate();
        [DllImport(DLL)] public static extern void luaL_openlibs(IntPtr l);
        [DllImport(DLL)] public static extern void lua_close(IntPtr l);
        [DllImport(DLL)] public static extern int lua_gettop(IntPtr l);
        [DllImport(DLL)] public static extern void lua_settop(IntPtr l, int idx);
        [DllImport(DLL)] public static extern void lua_pushvalue(IntPtr l, int idx);
        [DllImport(DLL)] public static extern void lua_remove(IntPtr l, int idx);
        [DllImport(DLL)] public static extern void lua_insert(IntPtr l, int idx);
        [DllImport(DLL)] public static extern void lua_replace(IntPtr l, int idx);
        [DllImport(DLL)] public static extern int lua_type(IntPtr l, int idx);
        [DllImport(DLL)] public static extern int lua_isnumber(IntPtr l, int idx);
        [DllImport(DLL)] public static extern int lua_toboolean(IntPtr l, int idx);
        [DllImport(DLL)] public static extern double lua_tonumber(IntPtr l, int idx);
        [DllImport(DLL)] public static extern IntPtr lua_tolstring(IntPtr l, int idx, out IntPtr len);
        [DllImport(DLL)] public static extern IntPtr lua_touserdata(IntPtr l, int idx);
        [DllImport(DLL)] public static extern IntPtr lua_topointer(IntPtr l, int idx);
        [DllImport(DLL)] public static extern IntPtr lua_objlen(IntPtr l, int idx);
        [DllImport(DLL)] public static extern void lua_pushnil(IntPtr l);
        [DllImport(DLL)] public static extern void lua_pushnumber(IntPtr l, double n);
        [DllImport(DLL)] public static extern void lua_pushboolean(IntPtr l, int b);
        [DllImport(DLL)] public static extern void lua_pushlstring(IntPtr l, byte[] s, IntPtr len);
        [DllImport(DLL)] public static extern void lua_pushcclosure(IntPtr l, IntPtr fn, int n);
        [DllImport(DLL)] public static extern IntPtr lua_newuserdata(IntPtr l, IntPtr size);
        [DllImport(DLL)] public static extern void lua_createtable(IntPtr l, int narr, int nrec);
        [DllImport(DLL)] public static extern void lua_rawget(IntPtr l, int idx);
        [DllImport(DLL)] public static extern void lua_rawset(IntPtr l, int idx);
        [DllImport(DLL)] public static extern void lua_rawgeti(IntPtr l, int idx, int n);
        [DllImport(DLL)] public static extern void lua_rawseti(IntPtr l, int idx, int n);
        [DllImport(DLL)] public static extern int lua_getmetatable(IntPtr l, int idx);
        [DllImport(DLL)] public static extern int lua_setmetatable(IntPtr l, int idx);
        [DllImport(DLL)] public static extern int lua_pcall(IntPtr l, int nargs, int nresults, int errfunc);
        [DllImport(DLL)] public static extern int luaL_loadbuffer(IntPtr l, byte[] buff, IntPtr size, string name);
        [DllImport(DLL)] public static extern int luaL_ref(IntPtr l, int t);

        public static void lua_pop(IntPtr l, int n) { lua_settop(l, -n - 1); }

        public static void lua_pushstring(IntPtr l, string s)
        {
            if (s == null) { lua_pushnil(l); return; }
            byte[] b = Encoding.UTF8.GetBytes(s);
            lua_pushlstring(l, b, (IntPtr)b.Length);
        }

        public static string lua_tostring(IntPtr l, int idx)
        {
            IntPtr len;
            IntPtr p = lua_tolstring(l, idx, out len);
            return p == IntPtr.Zero ? null : Marshal.PtrToStringUTF8(p, (int)len);
        }

        public static void lua_pushcfunction(IntPtr l, LuaCSFunction f)
        {
            // A delegate pushed again is listed again, and nothing here removes entries. SLua's
            // own lua_pushcfunction keeps no such reference.
            lock (keepAlive) keepAlive.Add(f);
            lua_pushcclosure(l, Marshal.GetFunctionPointerForDelegate(f), 0);
        }
    }
}
