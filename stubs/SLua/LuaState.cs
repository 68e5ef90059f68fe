// Stand-in for SLua (LuaState, LuaSvr, attributes): a Lua 5.1 state with the standard libraries,
// print routed to Debug.Log, script errors to Debug.LogError, require through loaderDelegate.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using LuaInterface;
using UnityEngine;
using static LuaInterface.LuaDLL;

namespace SLua
{
    [AttributeUsage(AttributeTargets.All)]
    public class CustomLuaClassAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.All)]
    public class DoNotToLuaAttribute : Attribute { }

    public class LuaSvr
    {
        public LuaState luaState = new LuaState();

        // Registers every LuaObject subclass with a static reg(IntPtr), as SLua's bind list would.
        public void BlockInit()
        {
            try { Assembly.Load("Assembly-CSharp"); } catch (Exception) { }
            foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (asm != typeof(LuaObject).Assembly && !asm.GetReferencedAssemblies().Any(n => n.Name == "SLua"))
                    continue;
                Type[] types;
                try { types = asm.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types; }
                foreach (Type t in types)
                {
                    if (t == null || !t.IsSubclassOf(typeof(LuaObject)))
                        continue;
                    MethodInfo m = t.GetMethod("reg", BindingFlags.Public | BindingFlags.Static, null, new[] { typeof(IntPtr) }, null);
                    if (m != null)
                        m.Invoke(null, new object[] { luaState.L });
                }
            }
        }

        public void Destroy()
        {
            luaState.Close();
        }
    }

    public class LuaState
    {
        public static LuaState main;
        public static Func<string, byte[]> loaderDelegate;
        public static Action<string> logDelegate;
        public static Action<string> errorDelegate;

        public IntPtr L;
        internal int bootRef, mtsRef, objsRef, tracebackRef;
        // Object cache: handle <-> object; the userdata holds the handle.
        internal readonly Dictionary<int, object> objs = new Dictionary<int, object>();
        internal readonly Dictionary<object, int> handles = new Dictionary<object, int>(ReferenceEqualityComparer.Instance);
        internal int nextHandle;
        // Registered types: type -> class id, class id -> declared parent; lookup cache for runtime types.
        internal readonly Dictionary<Type, int> classIds = new Dictionary<Type, int>();
        internal readonly Dictionary<int, Type> parents = new Dictionary<int, Type>();
        internal readonly Dictionary<Type, int> classCache = new Dictionary<Type, int>();
        internal readonly Dictionary<(IntPtr, Type), Delegate> delegates = new Dictionary<(IntPtr, Type), Delegate>();

        static readonly LuaCSFunction logFn = Log, gcFn = Gc, tostrFn = ToStr, loadFn = Load;

        // Lua side of the stand-in. wrap turns a wrapper's "false, message" into a Lua error raised in Lua.
        const string Boot = @"
local log, gc, tostr, load = ...
local B, C, mts = {}, {}, {}
local unpack, maxn, error, select, tostring, rawset = unpack, table.maxn, error, select, tostring, rawset
local function wrap(f, lv)
  lv = lv or 2
  return function(...)
    local r = {f(...)}
    if not r[1] then error(r[2], lv) end
    return unpack(r, 2, maxn(r))
  end
end
log, tostr = wrap(log), wrap(tostr)
function print(...)
  local t = {}
  for i = 1, select('#', ...) do t[i] = tostring((select(i, ...))) end
  log(table.concat(t, '\t'))
end
table.insert(package.loaders, 2, wrap(load))
B.mts, B.objs = mts, setmetatable({}, {__mode = 'v'})
B.traceback = function(m) return debug.traceback(tostring(m), 2) end
local function find(c, f, k)
  while c do
    local v = c[f][k]
    if v ~= nil then return v end
    c = c.parent
  end
end
-- list: {field, name, cfunction}; fields m/st (instance/static methods), g/s and sg/ss (getters/setters)
function B.define(id, name, list, ctor)
  local c = {m = {}, st = {}, g = {}, s = {}, sg = {}, ss = {}}
  C[id] = c
  for _, e in ipairs(list) do
    c[e[1]][e[2]] = wrap(e[3], (e[1] == 'm' or e[1] == 'st') and 2 or 3)
  end
  local mt = {__slua = true, __gc = gc, __tostring = tostr}
  function mt.__index(o, k)
    local cc = c
    while cc do
      local g = cc.g[k]
      if g then return g(o) end
      local m = cc.m[k]
      if m then return m end
      cc = cc.parent
    end
  end
  function mt.__newindex(o, k, v)
    local s = find(c, 's', k)
    if not s then error('cannot set ' .. tostring(k) .. ' on ' .. (name or 'object'), 2) end
    s(o, v)
  end
  mts[id] = mt
  local T = {}
  setmetatable(T, {
    __index = function(t, k)
      local g = find(c, 'sg', k)
      if g then return g(t) end
      return find(c, 'st', k) or find(c, 'm', k)
    end,
    __newindex = function(t, k, v)
      local s = find(c, 'ss', k)
      if s then s(t, v)
      elseif find(c, 'sg', k) then error('cannot set ' .. tostring(k) .. ' on ' .. name, 2)
      else rawset(t, k, v) end
    end,
    __call = ctor and wrap(ctor) or nil,
    __tostring = function() return name end,
  })
  if name then _G[name] = T end
end
function B.parent(id, pid) C[id].parent = C[pid] end
function B.get(path)
  local v = _G
  for p in string.gmatch(path, '[^%.]+') do
    if type(v) ~= 'table' then return nil end
    v = v[p]
  end
  return v
end
function B.set(k, v) _G[k] = v end
B.define(0, nil, {})
return B
";

        public LuaState()
        {
            L = luaL_newstate();
            luaL_openlibs(L);
            byte[] code = Encoding.UTF8.GetBytes(Boot);
            if (luaL_loadbuffer(L, code, (IntPtr)code.Length, "=slua") != 0)
                throw new Exception(lua_tostring(L, -1));
            lua_pushcfunction(L, logFn);
            lua_pushcfunction(L, gcFn);
            lua_pushcfunction(L, tostrFn);
            lua_pushcfunction(L, loadFn);
            if (lua_pcall(L, 4, 1, 0) != 0)
                throw new Exception(lua_tostring(L, -1));
            mtsRef = RefField("mts");
            objsRef = RefField("objs");
            tracebackRef = RefField("traceback");
            lua_pushvalue(L, -1);
            bootRef = luaL_ref(L, LUA_REGISTRYINDEX);
            lua_pop(L, 1);
            main = this;
        }

        int RefField(string k)
        {
            lua_pushstring(L, k);
            lua_rawget(L, -2);
            return luaL_ref(L, LUA_REGISTRYINDEX);
        }

        static LuaState()
        {
            // A fresh world for a test: close the main state and forget the hooks.
            EngineHost.onReset += () =>
            {
                if (main != null)
                    main.Close();
                loaderDelegate = null;
                logDelegate = null;
                errorDelegate = null;
            };
        }

        public static LuaState get(IntPtr l)
        {
            // The argument l is ignored and the one main state is returned, so every call resolves
            // to the most recently built state; SLua instead looks the state up by the pointer it
            // is given.
            if (main == null)
                throw new Exception("no Lua state");
            return main;
        }

        public object this[string path]
        {
            get { return getObject(path); }
            set { setObject(path, value); }
        }

        public object doString(string str, string chunkname = "chunk")
        {
            object ret;
            doBuffer(Encoding.UTF8.GetBytes(str), chunkname, out ret);
            return ret;
        }

        public object doFile(string fn)
        {
            byte[] bytes;
            try { bytes = loaderDelegate != null ? loaderDelegate(fn) : File.ReadAllBytes(fn); }
            catch (Exception e) { errorReport("cannot load " + fn + ": " + e.Message); return null; }
            if (bytes == null) { errorReport("cannot find " + fn); return null; }
            object ret;
            doBuffer(bytes, "@" + fn, out ret);
            return ret;
        }

        // Runs a chunk; a compile or run error is reported (Debug.LogError, errorDelegate) and gives false.
        public bool doBuffer(byte[] bytes, string fn, out object ret)
        {
            ret = null;
            if (L == IntPtr.Zero)
                return false;
            int top = lua_gettop(L);
            bytes = StripBom(bytes);
            if (luaL_loadbuffer(L, bytes, (IntPtr)bytes.Length, fn) != 0)
            {
                string msg = lua_tostring(L, -1);
                lua_settop(L, top);
                errorReport(msg);
                return false;
            }
            bool ok = PCall(L, 0, LUA_MULTRET);
            if (ok)
                ret = Results(L, top);
            lua_settop(L, top);
            return ok;
        }

        public LuaFunction getFunction(string key)
        {
            return getObject(key) as LuaFunction;
        }

        public object getObject(string key)
        {
            if (L == IntPtr.Zero)
                return null;
            int top = lua_gettop(L);
            PushBoot("get");
            lua_pushstring(L, key);
            object o = PCall(L, 1, 1) ? LuaObject.checkVar(L, -1, typeof(object)) : null;
            lua_settop(L, top);
            return o;
        }

        public void setObject(string key, object v)
        {
            if (L == IntPtr.Zero)
                return;
            int top = lua_gettop(L);
            PushBoot("set");
            lua_pushstring(L, key);
            LuaObject.pushVar(L, v);
            PCall(L, 2, 0);
            lua_settop(L, top);
        }

        public void Close()
        {
            if (L == IntPtr.Zero)
                return;
            IntPtr l = L;
            L = IntPtr.Zero;
            lua_close(l);
            objs.Clear();
            handles.Clear();
            delegates.Clear();
            if (main == this)
                main = null;
        }

        internal void PushBoot(string k)
        {
            lua_rawgeti(L, LUA_REGISTRYINDEX, bootRef);
            lua_pushstring(L, k);
            lua_rawget(L, -2);
            lua_remove(L, -2);
        }

        // pcall with a traceback handler; an error is reported and gives false.
        internal bool PCall(IntPtr l, int nargs, int nres)
        {
            int f = lua_gettop(l) - nargs;
            lua_rawgeti(l, LUA_REGISTRYINDEX, tracebackRef);
            lua_insert(l, f);
            int r = lua_pcall(l, nargs, nres, f);
            lua_remove(l, f);
            if (r == 0)
                return true;
            string msg = lua_tostring(l, -1) ?? "error";
            lua_pop(l, 1);
            errorReport(msg);
            return false;
        }

        // Values above top: none -> null, one -> it, more -> object[].
        internal object Results(IntPtr l, int top)
        {
            int n = lua_gettop(l) - top;
            if (n == 0)
                return null;
            if (n == 1)
                return LuaObject.checkVar(l, top + 1, typeof(object));
            object[] r = new object[n];
            for (int i = 0; i < n; i++)
                r[i] = LuaObject.checkVar(l, top + 1 + i, typeof(object));
            return r;
        }

        static byte[] StripBom(byte[] b)
        {
            return b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? b.Skip(3).ToArray() : b;
        }

        public static void errorReport(string msg)
        {
            UnityEngine.Debug.LogError(msg);
            if (errorDelegate != null)
                errorDelegate(msg);
        }

        static int Log(IntPtr l)
        {
            try
            {
                string s = lua_tostring(l, 1);
                UnityEngine.Debug.Log(s);
                if (logDelegate != null)
                    logDelegate(s);
                lua_pushboolean(l, 1);
                return 1;
            }
            catch (Exception e) { return LuaObject.error(l, e); }
        }

        // __gc of an object's userdata: drop its handle from the cache. Never raises.
        static int Gc(IntPtr l)
        {
            try
            {
                LuaState s = main;
                IntPtr p = lua_touserdata(l, 1);
                object o;
                if (s == null || p == IntPtr.Zero)
                    return 0;
                int h = System.Runtime.InteropServices.Marshal.ReadInt32(p);
                if (s.objs.TryGetValue(h, out o))
                {
                    s.objs.Remove(h);
                    int h2;
                    if (s.handles.TryGetValue(o, out h2) && h2 == h)
                        s.handles.Remove(o);
                }
            }
            catch (Exception) { }
            return 0;
        }

        static int ToStr(IntPtr l)
        {
            try
            {
                object o = LuaObject.checkVar(l, 1, typeof(object));
                lua_pushboolean(l, 1);
                lua_pushstring(l, o == null ? "nil" : o.ToString());
                return 2;
            }
            catch (Exception e) { return LuaObject.error(l, e); }
        }

        // package.loaders entry: returns the chunk from loaderDelegate, or a "not found" note.
        static int Load(IntPtr l)
        {
            try
            {
                string name = lua_tostring(l, 1);
                byte[] b = loaderDelegate != null ? loaderDelegate(name) : null;
                lua_pushboolean(l, 1);
                if (b == null)
                {
                    lua_pushstring(l, "\n\tno file '" + name + "' from loaderDelegate");
                    return 2;
                }
                b = StripBom(b);
                if (luaL_loadbuffer(l, b, (IntPtr)b.Length, "@" + name) != 0)
                {
                    lua_pushboolean(l, 0);
                    lua_replace(l, -3);
                }
                return 2;
            }
            catch (Exception e) { return LuaObject.error(l, e); }
        }
    }
}
