// Stand-in for the Unity engine (the player loop): the host builds objects, steps frames and resets the world here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static partial class EngineHost
    {
        internal static readonly List<GameObject> s_GameObjects = new List<GameObject>();
        internal static readonly List<Behaviour> s_Behaviours = new List<Behaviour>();
        internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> s_PendingDestroy = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<int, Action> s_Scenes = new Dictionary<int, Action>();
        static readonly Dictionary<(Type, string, int), MethodInfo> s_Methods = new Dictionary<(Type, string, int), MethodInfo>();
        static bool s_InFrame;
        static int s_PendingScene = -1;

        public static event Action onReset;

        static partial void ResetUI();
        static partial void RenderCameras();
        static partial void RebuildGraphics();

        // ---- frame loop ----
        public static void Run(float seconds, float deltaTime)
        {
            int n = Math.Max(1, (int)Math.Round(seconds / deltaTime));
            for (int i = 0; i < n; i++) Step(deltaTime);
        }

        public static void Step(float deltaTime)
        {
            s_InFrame = true;
            try
            {
                Time.Advance(deltaTime);
                foreach (var b in s_Behaviours.ToArray())
                {
                    if (b.m_Started || !b.m_Awoken || !b.isActiveAndEnabled) continue;
                    b.m_Started = true;
                    if (Send(b, "Start") is IEnumerator e && b is MonoBehaviour mb) mb.StartCoroutine(e);
                }
                // Only Update and LateUpdate are sent here. FixedUpdate is never called in this
                // stub, unlike Unity's player loop, which sends it to MonoBehaviours on a fixed
                // timestep.
                CallAll("Update");
                foreach (var co in s_Coroutines.ToArray()) if (co.Ready(false)) co.Resume();
                CallAll("LateUpdate");
                GUI.BeginFrame();
                // OnGUI runs exactly once per frame here, whereas Unity calls it at least twice
                // per frame (a layout pass and a repaint pass) and again for input events.
                foreach (var b in s_Behaviours.ToArray())
                    if (b is MonoBehaviour && b.m_Started && b.isActiveAndEnabled) Send(b, "OnGUI");
                GUI.EndFrame();
                RenderCameras();
                RebuildGraphics();
                foreach (var co in s_Coroutines.ToArray()) if (co.Ready(true)) co.Resume();
                // Scheduled destroys take effect only after OnGUI, camera rendering and
                // end-of-frame coroutines, so an object destroyed this frame still takes part in
                // those steps. Unity instead finishes destruction after the update loop and before
                // rendering.
                ProcessDestroys();
                if (s_PendingScene >= 0) { int s = s_PendingScene; s_PendingScene = -1; DoLoadScene(s); }
                Input.EndFrame();
                s_Behaviours.RemoveAll(x => x.m_Destroyed);
                s_GameObjects.RemoveAll(x => x.m_Destroyed);
            }
            finally { s_InFrame = false; }
        }

        static void CallAll(string message)
        {
            foreach (var b in s_Behaviours.ToArray())
                if (b.m_Started && b.isActiveAndEnabled) Send(b, message);
        }

        // calls a message on every started, active and enabled behaviour (e.g. OnRenderObject)
        public static void Broadcast(string message, params object[] args)
        {
            foreach (var b in s_Behaviours.ToArray())
                if (b.m_Started && b.isActiveAndEnabled) Call(b, message, args);
        }

        // ---- messages ----
        internal static MethodInfo FindMethod(Type type, string name, int argc)
        {
            var key = (type, name, argc);
            lock (s_Methods)
            {
                if (s_Methods.TryGetValue(key, out var m)) return m;
                for (var t = type; t != null && t != typeof(object) && m == null; t = t.BaseType)
                    foreach (var c in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                        if (c.Name == name && c.GetParameters().Length == argc && !c.IsGenericMethodDefinition) { m = c; break; }
                s_Methods[key] = m;
                return m;
            }
        }

        public static object Call(Object target, string message, params object[] args)
        {
            if (Object.IsNull(target)) return null;
            var m = FindMethod(target.GetType(), message, args?.Length ?? 0);
            if (m == null) return null;
            try { return m.Invoke(target, args == null || args.Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            return null;
        }

        internal static object Send(Behaviour b, string message) => Call(b, message);

        internal static void SendObject(GameObject go, string message)
        {
            if (go.m_IsAsset || !go.activeInHierarchy) return;
            foreach (var c in go.m_Components.ToArray())
                if (c is Behaviour b && b.m_Awoken && !b.m_Destroyed) Send(b, message);
        }

        internal static void SendTree(Transform t, string message)
        {
            SendObject(t.m_GameObject, message);
            foreach (var c in t.m_Children.ToArray()) SendTree(c, message);
        }

        // ---- objects ----
        internal static void Attach(GameObject go, Component c)
        {
            c.m_GameObject = go;
            go.m_Components.Add(c);
            if (go.m_IsAsset || !(c is Behaviour b)) return;
            s_Behaviours.Add(b);
            if (!go.activeInHierarchy) return;
            b.m_Awoken = true;
            Send(b, "Awake");
            if (b.m_Enabled && !b.m_Destroyed && go.activeInHierarchy) Send(b, "OnEnable");
        }

        internal static void ChangeActive(GameObject go, bool active)
        {
            if (go.m_IsAsset) return;
            if (active) Activate(go); else Deactivate(go);
        }

        static void Activate(GameObject go)
        {
            if (!go.m_ActiveSelf || go.m_Destroyed) return;
            foreach (var c in go.m_Components.ToArray())
            {
                if (!(c is Behaviour b) || b.m_Destroyed || !go.activeInHierarchy) continue;
                if (!b.m_Awoken) { b.m_Awoken = true; Send(b, "Awake"); }
                if (b.m_Enabled && !b.m_Destroyed && go.activeInHierarchy) Send(b, "OnEnable");
            }
            foreach (var ch in go.transform.m_Children.ToArray()) Activate(ch.m_GameObject);
        }

        static void Deactivate(GameObject go, bool root = true)
        {
            if ((!root && !go.m_ActiveSelf) || go.m_Destroyed) return;
            foreach (var c in go.m_Components.ToArray())
            {
                if (!(c is Behaviour b) || b.m_Destroyed) continue;
                if (b.m_Awoken && b.m_Enabled) Send(b, "OnDisable");
                if (b is MonoBehaviour mb) mb.StopAllCoroutines();
            }
            foreach (var ch in go.transform.m_Children.ToArray()) Deactivate(ch.m_GameObject, false);
        }

        internal static void ScheduleDestroy(Object obj, float time)
        {
            foreach (var p in s_PendingDestroy) if (ReferenceEquals(p.Key, obj)) return;
            s_PendingDestroy.Add(new KeyValuePair<Object, float>(obj, time));
        }

        static void ProcessDestroys()
        {
            foreach (var p in s_PendingDestroy.ToArray())
            {
                if (p.Value > Time.time) continue;
                s_PendingDestroy.Remove(p);
                DestroyNow(p.Key);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj)) return;
            if (obj is GameObject go)
            {
                bool live = !go.m_IsAsset;
                if (live && go.activeInHierarchy) Deactivate(go);
                if (live) SendDestroy(go.transform);
                go.transform.m_Parent?.m_Children.Remove(go.transform);
                MarkDestroyed(go.transform);
            }
            else if (obj is Component c)
            {
                var owner = c.m_GameObject;
                if (c is Behaviour b && owner != null && !owner.m_IsAsset)
                {
                    if (b.m_Awoken && b.m_Enabled && owner.activeInHierarchy) Send(b, "OnDisable");
                    if (b is MonoBehaviour mb) mb.StopAllCoroutines();
                    if (b.m_Awoken) Send(b, "OnDestroy");
                }
                owner?.m_Components.Remove(c);
                c.m_Destroyed = true;
                c.OnObjectDestroyed();
            }
            else
            {
                if (obj is ScriptableObject) Call(obj, "OnDisable");
                if (obj is ScriptableObject) Call(obj, "OnDestroy");
                obj.m_Destroyed = true;
                obj.OnObjectDestroyed();
            }
        }

        static void SendDestroy(Transform t)
        {
            foreach (var c in t.m_GameObject.m_Components.ToArray())
                if (c is Behaviour b && b.m_Awoken && !b.m_Destroyed)
                {
                    if (b is MonoBehaviour mb) mb.StopAllCoroutines();
                    Send(b, "OnDestroy");
                }
            foreach (var ch in t.m_Children.ToArray()) SendDestroy(ch);
        }

        static void MarkDestroyed(Transform t)
        {
            foreach (var ch in t.m_Children.ToArray()) MarkDestroyed(ch);
            foreach (var c in t.m_GameObject.m_Components.ToArray())
            {
                if (c is MonoBehaviour mb) mb.StopAllCoroutines();
                c.m_Destroyed = true;
                c.OnObjectDestroyed();
            }
            t.m_GameObject.m_Destroyed = true;
            t.m_GameObject.OnObjectDestroyed();
        }

        internal static IEnumerable<Object> FindObjects(Type type, bool includeInactive)
        {
            foreach (var go in s_GameObjects.ToArray())
            {
                if (go.m_Destroyed || (!includeInactive && !go.activeInHierarchy)) continue;
                if (type.IsInstanceOfType(go)) yield return go;
                foreach (var c in go.m_Components.ToArray())
                    if (!c.m_Destroyed && type.IsInstanceOfType(c)) yield return c;
            }
        }

        internal static int RootIndex(Transform t)
        {
            int i = 0;
            foreach (var go in s_GameObjects)
            {
                if (go.transform == t) return i;
                if (!go.m_Destroyed && go.transform.m_Parent == null) i++;
            }
            return 0;
        }

        // ---- host API ----
        public static GameObject MakePrefab(GameObject go)
        {
            go.transform.m_Parent?.m_Children.Remove(go.transform);
            go.transform.m_Parent = null;
            MarkAsset(go.transform);
            return go;
        }

        static void MarkAsset(Transform t)
        {
            var go = t.m_GameObject;
            go.m_IsAsset = true;
            s_GameObjects.Remove(go);
            foreach (var c in go.m_Components)
                if (c is Behaviour b)
                {
                    s_Behaviours.Remove(b);
                    if (b is MonoBehaviour mb) mb.StopAllCoroutines();
                }
            foreach (var ch in t.m_Children) MarkAsset(ch);
        }

        public static void RegisterScene(int buildIndex, Action build) { s_Scenes[buildIndex] = build; }

        internal static void LoadScene(int index)
        {
            // Outside a frame the scene is built at once. Unity instead always completes a
            // LoadScene in the following frame.
            if (s_InFrame) s_PendingScene = index;
            else DoLoadScene(index);
        }

        static void DoLoadScene(int index)
        {
            ProcessDestroys();
            foreach (var go in s_GameObjects.ToArray())
                if (!go.m_Destroyed && go.transform.m_Parent == null && !go.m_DontDestroy) DestroyNow(go);
            s_GameObjects.RemoveAll(x => x.m_Destroyed);
            s_Behaviours.RemoveAll(x => x.m_Destroyed);
            if (s_Scenes.TryGetValue(index, out var build)) build();
            else Debug.LogError("Scene with build index " + index + " couldn't be loaded (not registered by the host)");
        }

        public static void Reset()
        {
            foreach (var go in s_GameObjects.ToArray()) { go.m_Destroyed = true; foreach (var c in go.m_Components) c.m_Destroyed = true; }
            s_GameObjects.Clear();
            s_Behaviours.Clear();
            s_Coroutines.Clear();
            s_PendingDestroy.Clear();
            s_Scenes.Clear();
            s_PendingScene = -1;
            s_InFrame = false;
            Time.Reset();
            Input.Reset();
            GUI.Reset();
            Resources.Reset();
            PlayerPrefs.ResetMemory();
            ResetUI();
            onReset?.Invoke();
        }
    }
}
