// Stand-in for SLua (LuaFunction, LuaTable, LuaDelegation): references to Lua values held in the
// registry, calls back into Lua, and C# delegates made from Lua functions.
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using static LuaInterface.LuaDLL;

namespace SLua
{
    public class LuaVar
    {
        internal LuaState state;
        internal int reference;

        internal LuaVar(IntPtr l, int p)
        {
            state = LuaState.get(l);
            lua_pushvalue(l, p);
            reference = luaL_ref(l, LUA_REGISTRYINDEX);
        }
    }

    public class LuaFunction : LuaVar
    {
        internal LuaFunction(IntPtr l, int p) : base(l, p) { }

        // Calls the function; gives null (none), the result, or object[] (several). An error is
        // reported like a script error and gives null.
        public object call(params object[] args)
        {
            IntPtr l = state.L;
            if (l == IntPtr.Zero || reference == 0)
                return null;
            int top = lua_gettop(l);
            lua_rawgeti(l, LUA_REGISTRYINDEX, reference);
            int n = args == null ? 0 : args.Length;
            for (int i = 0; i < n; i++)
                LuaObject.pushVar(l, args[i]);
            object r = state.PCall(l, n, LUA_MULTRET) ? state.Results(l, top) : null;
            lua_settop(l, top);
            return r;
        }
    }

    // A Lua table held by reference.
    public class LuaTable : LuaVar
    {
        internal LuaTable(IntPtr l, int p) : base(l, p) { }
    }

    public static class LuaDelegation
    {
        // A Lua function gives 0 (assign); {"+=", f} gives 1 (add) and {"-=", f} gives 2 (remove);
        // nil gives 0 with null. The same Lua function always gives the same delegate.
        public static int checkDelegate<T>(IntPtr l, int p, out T ua) where T : Delegate
        {
            if (p < 0 && p > LUA_REGISTRYINDEX)
                p = lua_gettop(l) + p + 1;
            int top = lua_gettop(l), op = 0;
            if (lua_type(l, p) == LUA_TTABLE)
            {
                lua_rawgeti(l, p, 1);
                string s = lua_tostring(l, -1);
                op = s == "+=" ? 1 : s == "-=" ? 2 : throw new ArgumentException("arg " + p + ": delegate op \"+=\" or \"-=\" expected");
                lua_rawgeti(l, p, 2);
                p = lua_gettop(l);
            }
            ua = (T)LuaObject.checkVar(l, p, typeof(T));
            lua_settop(l, top);
            return op;
        }

        internal static Delegate make(IntPtr l, int p, Type t)
        {
            LuaState s = LuaState.get(l);
            var key = (lua_topointer(l, p), t);
            Delegate d;
            if (s.delegates.TryGetValue(key, out d))
                return d;
            MethodInfo inv = t.GetMethod("Invoke");
            if (inv.ReturnType != typeof(void))
                throw new NotSupportedException("delegate with a result: " + t);
            // The delegate holds the LuaFunction, so the Lua function stays alive with it.
            LuaFunction f = new LuaFunction(l, p);
            ParameterExpression[] ps = inv.GetParameters().Select(x => Expression.Parameter(x.ParameterType, x.Name)).ToArray();
            Expression args = Expression.NewArrayInit(typeof(object), ps.Select(x => Expression.Convert(x, typeof(object))));
            Expression body = Expression.Call(Expression.Constant(f), typeof(LuaFunction).GetMethod("call"), args);
            d = Expression.Lambda(t, body, ps).Compile();
            s.delegates[key] = d;
            return d;
        }
    }
}
