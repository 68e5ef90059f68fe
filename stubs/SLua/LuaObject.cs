// Stand-in for SLua (LuaObject): base of the generated bindings. Reads and pushes values, keeps the
// object cache (userdata holding a handle), and builds a global table and a metatable per bound type.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using LuaInterface;
using UnityEngine;
using static LuaInterface.LuaDLL;

namespace SLua
{
    public class LuaObject
    {
        static readonly string[] typeNames = { "no value", "nil", "boolean", "lightuserdata", "number", "string", "table", "function", "userdata", "thread" };

        // Members gathered between getTypeTable and createTypeMetatable: (field, name, function).
        static string pendingName;
        static List<(string, string, LuaCSFunction)> pending = new List<(string, string, LuaCSFunction)>();

        public static void getTypeTable(IntPtr l, string t)
        {
            // Only records the name and starts an empty member list, pushing nothing on the Lua
            // stack, unlike SLua, which leaves the type's table on the stack for the members that
            // follow; here the whole name, dots included, later becomes a single key of _G in
            // createTypeMetatable.
            pendingName = t;
            pending = new List<(string, string, LuaCSFunction)>();
        }

        // A method's Lua name is its C# name; a "_s" suffix marks a static method.
        public static void addMember(IntPtr l, LuaCSFunction func)
        {
            string n = func.Method.Name;
            bool st = n.EndsWith("_s");
            pending.Add((st ? "st" : "m", st ? n.Substring(0, n.Length - 2) : n, func));
        }

        public static void addMember(IntPtr l, string name, LuaCSFunction get, LuaCSFunction set, bool instance)
        {
            if (get != null)
                pending.Add((instance ? "g" : "sg", name, get));
            if (set != null)
                pending.Add((instance ? "s" : "ss", name, set));
        }

        public static void createTypeMetatable(IntPtr l, LuaCSFunction con, Type self)
        {
            createTypeMetatable(l, con, self, null);
        }

        public static void createTypeMetatable(IntPtr l, LuaCSFunction con, Type self, Type parent)
        {
            LuaState s = LuaState.get(l);
            int id = s.parents.Count + 1, top = lua_gettop(l);
            s.classIds[self] = id;
            s.parents[id] = parent ?? self.BaseType;
            s.classCache.Clear();
            s.PushBoot("define");
            lua_pushnumber(l, id);
            lua_pushstring(l, pendingName ?? self.Name);
            lua_createtable(l, pending.Count, 0);
            for (int i = 0; i < pending.Count; i++)
            {
                lua_createtable(l, 3, 0);
                lua_pushstring(l, pending[i].Item1);
                lua_rawseti(l, -2, 1);
                lua_pushstring(l, pending[i].Item2);
                lua_rawseti(l, -2, 2);
                lua_pushcfunction(l, pending[i].Item3);
                lua_rawseti(l, -2, 3);
                lua_rawseti(l, -2, i + 1);
            }
            if (con != null)
                lua_pushcfunction(l, con);
            else
                lua_pushnil(l);
            s.PCall(l, 4, 0);
            pendingName = null;
            pending = new List<(string, string, LuaCSFunction)>();
            // Link each type to its nearest registered ancestor (e.g. MonoBehaviour has no table).
            foreach (KeyValuePair<Type, int> kv in s.classIds)
            {
                s.PushBoot("parent");
                lua_pushnumber(l, kv.Value);
                lua_pushnumber(l, FindClass(s, s.parents[kv.Value]));
                s.PCall(l, 2, 0);
            }
            lua_settop(l, top);
        }

        static int FindClass(LuaState s, Type t)
        {
            int id;
            for (; t != null; t = t.BaseType)
                if (s.classIds.TryGetValue(t, out id))
                    return id;
            return 0;
        }

        public static int error(IntPtr l, Exception e)
        {
            return error(l, e.Message);
        }

        public static int error(IntPtr l, string err)
        {
            lua_pushboolean(l, 0);
            lua_pushstring(l, err);
            return 2;
        }

        public static object checkSelf(IntPtr l)
        {
            object o = UserObject(l, 1);
            if (o == null)
                throw new ArgumentException("arg 1: self expected, got " + TypeName(l, 1));
            return o;
        }

        public static bool checkType<T>(IntPtr l, int p, out T v)
        {
            v = (T)checkVar(l, p, typeof(T));
            return true;
        }

        public static bool checkEnum<T>(IntPtr l, int p, out T o) where T : struct
        {
            o = (T)checkVar(l, p, typeof(T));
            return true;
        }

        public static bool checkArray<T>(IntPtr l, int p, out T[] ta)
        {
            ta = (T[])checkVar(l, p, typeof(T[]));
            return true;
        }

        public static void pushValue(IntPtr l, object o)
        {
            pushVar(l, o);
        }

        // The value at p as type t (typeof(object): Lua's own kind); throws on a mismatch.
        public static object checkVar(IntPtr l, int p, Type t)
        {
            if (p < 0 && p > LUA_REGISTRYINDEX)
                p = lua_gettop(l) + p + 1;
            int lt = lua_type(l, p);
            if (lt <= LUA_TNIL && (!t.IsValueType || Nullable.GetUnderlyingType(t) != null))
                return null;
            t = Nullable.GetUnderlyingType(t) ?? t;
            if (t == typeof(object))
            {
                switch (lt)
                {
                    case LUA_TBOOLEAN: return lua_toboolean(l, p) != 0;
                    case LUA_TNUMBER: return lua_tonumber(l, p);
                    case LUA_TSTRING: return lua_tostring(l, p);
                    case LUA_TTABLE: return new LuaTable(l, p);
                    case LUA_TFUNCTION: return new LuaFunction(l, p);
                    case LUA_TUSERDATA: return UserObject(l, p);
                    default: return null;
                }
            }
            if (t == typeof(bool))
            {
                if (lt == LUA_TBOOLEAN)
                    return lua_toboolean(l, p) != 0;
            }
            else if (t == typeof(string))
            {
                if (lt == LUA_TSTRING || lt == LUA_TNUMBER)
                    return lua_tostring(l, p);
            }
            else if (t.IsEnum)
            {
                if (lt == LUA_TNUMBER)
                    return Enum.ToObject(t, (long)lua_tonumber(l, p));
            }
            else if (t.IsPrimitive && t != typeof(char) && t != typeof(IntPtr))
            {
                if (lua_isnumber(l, p) != 0)
                {
                    double d = lua_tonumber(l, p);
                    return Convert.ChangeType(t == typeof(float) || t == typeof(double) ? d : Math.Truncate(d), t);
                }
            }
            else if (t == typeof(Vector3) || t == typeof(Vector2))
            {
                if (lt == LUA_TTABLE)
                {
                    float x = Field(l, p, "x"), y = Field(l, p, "y");
                    return t == typeof(Vector2) ? (object)new Vector2(x, y) : new Vector3(x, y, Field(l, p, "z"));
                }
            }
            else if (t == typeof(LuaFunction) || t == typeof(LuaTable))
            {
                if (lt == (t == typeof(LuaTable) ? LUA_TTABLE : LUA_TFUNCTION))
                    return checkVar(l, p, typeof(object));
            }
            else if (typeof(Delegate).IsAssignableFrom(t) && lt == LUA_TFUNCTION)
            {
                return LuaDelegation.make(l, p, t);
            }
            else if (t.IsArray && lt == LUA_TTABLE)
            {
                Type et = t.GetElementType();
                Array a = Array.CreateInstance(et, (int)lua_objlen(l, p));
                for (int i = 0; i < a.Length; i++)
                {
                    lua_rawgeti(l, p, i + 1);
                    try { a.SetValue(checkVar(l, -1, et), i); }
                    catch (ArgumentException)
                    {
                        throw new ArgumentException(string.Format("arg {0}[{1}]: {2} expected, got {3}", p, i + 1, et.Name, TypeName(l, -1)));
                    }
                    lua_pop(l, 1);
                }
                return a;
            }
            if (lt == LUA_TUSERDATA)
            {
                object o = UserObject(l, p);
                if (o != null && t.IsInstanceOfType(o))
                    return o;
            }
            throw new ArgumentException(string.Format("arg {0}: {1} expected, got {2}", p, t.Name, TypeName(l, p)));
        }

        static float Field(IntPtr l, int p, string k)
        {
            lua_pushstring(l, k);
            lua_rawget(l, p);
            float f = (float)lua_tonumber(l, -1);
            lua_pop(l, 1);
            return f;
        }

        static string TypeName(IntPtr l, int p)
        {
            object o = UserObject(l, p);
            return o != null ? o.GetType().Name : typeNames[lua_type(l, p) + 1];
        }

        // The C# object behind one of our userdata, else null.
        static object UserObject(IntPtr l, int p)
        {
            if (lua_type(l, p) != LUA_TUSERDATA || lua_getmetatable(l, p) == 0)
                return null;
            lua_pushstring(l, "__slua");
            lua_rawget(l, -2);
            bool ours = lua_toboolean(l, -1) != 0;
            lua_pop(l, 2);
            object o = null;
            if (ours)
                LuaState.get(l).objs.TryGetValue(Marshal.ReadInt32(lua_touserdata(l, p)), out o);
            return o;
        }

        public static void pushVar(IntPtr l, object o)
        {
            if (o == null || (o is UnityEngine.Object uo && uo == null))
                lua_pushnil(l);
            else if (o is bool b)
                lua_pushboolean(l, b ? 1 : 0);
            else if (o is string s)
                lua_pushstring(l, s);
            else if (o is Enum)
                lua_pushnumber(l, Convert.ToInt64(o));
            else if (o.GetType().IsPrimitive && !(o is char) && !(o is IntPtr))
                lua_pushnumber(l, Convert.ToDouble(o));
            else if (o is Vector3 v3)
                PushVector(l, v3.x, v3.y, v3.z, 3);
            else if (o is Vector2 v2)
                PushVector(l, v2.x, v2.y, 0, 2);
            else if (o is LuaFunction f)
                lua_rawgeti(l, LUA_REGISTRYINDEX, f.reference);
            else if (o is LuaTable t)
                lua_rawgeti(l, LUA_REGISTRYINDEX, t.reference);
            else if (o is Array a)
            {
                lua_createtable(l, a.Length, 0);
                for (int i = 0; i < a.Length; i++)
                {
                    pushVar(l, a.GetValue(i));
                    lua_rawseti(l, -2, i + 1);
                }
            }
            else
                PushObject(l, o);
        }

        static void PushVector(IntPtr l, float x, float y, float z, int n)
        {
            lua_createtable(l, 0, n);
            for (int i = 0; i < n; i++)
            {
                lua_pushstring(l, i == 0 ? "x" : i == 1 ? "y" : "z");
                lua_pushnumber(l, i == 0 ? x : i == 1 ? y : z);
                lua_rawset(l, -3);
            }
        }

        // The same object gives the same userdata while Lua holds it (weak cache B.objs).
        static void PushObject(IntPtr l, object o)
        {
            LuaState s = LuaState.get(l);
            int h;
            lua_rawgeti(l, LUA_REGISTRYINDEX, s.objsRef);
            if (s.handles.TryGetValue(o, out h))
            {
                lua_rawgeti(l, -1, h);
                if (lua_type(l, -1) == LUA_TUSERDATA)
                {
                    lua_remove(l, -2);
                    return;
                }
                lua_pop(l, 1);
            }
            h = ++s.nextHandle;
            s.objs[h] = o;
            s.handles[o] = h;
            Marshal.WriteInt32(lua_newuserdata(l, (IntPtr)4), h);
            int id;
            Type type = o.GetType();
            if (!s.classCache.TryGetValue(type, out id))
                s.classCache[type] = id = FindClass(s, type);
            lua_rawgeti(l, LUA_REGISTRYINDEX, s.mtsRef);
            lua_rawgeti(l, -1, id);
            lua_setmetatable(l, -3);
            lua_pop(l, 1);
            lua_pushvalue(l, -1);
            lua_rawseti(l, -3, h);
            lua_remove(l, -2);
        }
    }
}
