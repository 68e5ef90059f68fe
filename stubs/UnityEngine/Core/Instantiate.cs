// Stand-in for the Unity engine (Object.Instantiate): copies a hierarchy as Unity serialises it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public partial class Object
    {
        public static Object Instantiate(Object original) => Clone(original, null, false);
        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, false);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent, false);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Clone(original, parent, worldPositionStays);

        static Object Clone(Object original, Transform parent, bool worldStays)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            var srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                var copy = original.CloneAsset();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var root = CopyTree(srcGo, map);
            root.name = srcGo.name + "(Clone)";
            foreach (var kv in map)
                if (kv.Key is Component sc && !(sc is Transform)) CopyComponent(sc, (Component)kv.Value, map);
            var src = srcGo.transform; var t = root.transform;
            t.m_Parent = parent;
            parent?.m_Children.Add(t);
            if (parent == null || worldStays)
            {
                var ws = src.lossyScale;
                t.position = src.position; t.rotation = src.rotation;
                if (parent != null) { var ps = parent.lossyScale; t.m_LocalScale = new Vector3(ws.x / (ps.x == 0 ? 1 : ps.x), ws.y / (ps.y == 0 ? 1 : ps.y), ws.z / (ps.z == 0 ? 1 : ps.z)); }
            }
            if (root.activeInHierarchy) EngineHost.ChangeActive(root, true);
            return (Object)map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name, src.transform is RectTransform);
            go.m_ActiveSelf = src.m_ActiveSelf;
            go.layer = src.layer; go.tag = src.tag; go.hideFlags = src.hideFlags;
            map[src] = go;
            go.transform.CopyFrom(src.transform);
            map[src.transform] = go.transform;
            foreach (var c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                var nc = go.CreateComponent(c.GetType());
                nc.m_GameObject = go;
                go.m_Components.Add(nc);
                if (nc is Behaviour b) { b.m_Enabled = ((Behaviour)c).m_Enabled; EngineHost.s_Behaviours.Add(b); }
                map[c] = nc;
            }
            foreach (var ch in src.transform.m_Children)
            {
                var cg = CopyTree(ch.m_GameObject, map);
                cg.transform.m_Parent = go.transform;
                go.transform.m_Children.Add(cg.transform);
            }
            return go;
        }

        static void CopyComponent(Component src, Component dst, Dictionary<object, object> map)
        {
            dst.hideFlags = src.hideFlags;
            CopyFields(src, dst, map, 0);
        }

        // the copy of a non-scene object (asset); stand-in assets may override for deeper copies
        internal virtual Object CloneAsset()
        {
            var type = GetType();
            Object copy;
            // For engine types other than ScriptableObject this is a shallow copy, so
            // reference-type fields stay shared with the original. Unity's Instantiate gives an
            // independent copy of the asset.
            if (type.Assembly == typeof(Object).Assembly && !(this is ScriptableObject))
                copy = (Object)MemberwiseClone();
            else
            {
                copy = (Object)Activator.CreateInstance(type, true);
                CopyFields(this, copy, new Dictionary<object, object>(ReferenceEqualityComparer.Instance) { [this] = copy }, 0);
            }
            copy.m_InstanceID = ++s_NextId;
            copy.m_Destroyed = false;
            if (copy is ScriptableObject) { EngineHost.Call(copy, "Awake"); EngineHost.Call(copy, "OnEnable"); }
            return copy;
        }

        // ---- serialisation rules ----
        static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

        static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
        {
            foreach (var f in SerializedFields(src.GetType()))
                f.SetValue(dst, CopyValue(f.GetValue(src), f.FieldType, map, depth));
        }

        internal static FieldInfo[] SerializedFields(Type type)
        {
            lock (s_Fields)
            {
                if (s_Fields.TryGetValue(type, out var r)) return r;
                var l = new List<FieldInfo>();
                for (var t = type; t != null && t != typeof(object) && t != typeof(MonoBehaviour) && t != typeof(Behaviour)
                    && t != typeof(Component) && t != typeof(Object) && t != typeof(ScriptableObject); t = t.BaseType)
                {
                    bool engine = t.Assembly == typeof(Object).Assembly;
                    foreach (var f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    {
                        if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)) || !IsSerializable(f.FieldType)) continue;
                        bool backing = engine && f.Name.EndsWith(">k__BackingField") && f.IsDefined(typeof(CompilerGeneratedAttribute));
                        if (f.IsPublic || f.IsDefined(typeof(SerializeField)) || backing) l.Add(f);
                    }
                }
                return s_Fields[type] = l.ToArray();
            }
        }

        internal static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && IsElement(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsElement(t.GetGenericArguments()[0]);
            if (t.IsValueType) return !t.IsGenericType && (t.Assembly == typeof(Object).Assembly || HasSerializableAttribute(t));
            return t.IsClass && HasSerializableAttribute(t) && !t.IsAbstract && !t.IsGenericTypeDefinition && !typeof(Delegate).IsAssignableFrom(t)
                && t.Assembly != typeof(object).Assembly && t.Assembly != typeof(List<>).Assembly;
        }

        static bool HasSerializableAttribute(Type t) => t.IsDefined(typeof(SerializableAttribute), false);
        static bool IsElement(Type t) => !t.IsArray && !(t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) && IsSerializable(t);

        static object CopyValue(object v, Type type, Dictionary<object, object> map, int depth)
        {
            if (type.IsPrimitive || type.IsEnum) return v;
            if (type == typeof(string)) return v ?? "";
            if (typeof(Object).IsAssignableFrom(type))
                return v != null && map.TryGetValue(v, out var m) ? m : v;
            if (type.IsArray)
            {
                var et = type.GetElementType();
                var a = v as Array;
                var r = Array.CreateInstance(et, a?.Length ?? 0);
                for (int i = 0; i < r.Length; i++) r.SetValue(CopyValue(a.GetValue(i), et, map, depth + 1), i);
                return r;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var et = type.GetGenericArguments()[0];
                var r = (IList)Activator.CreateInstance(type);
                if (v is IList src) foreach (var e in src) r.Add(CopyValue(e, et, map, depth + 1));
                return r;
            }
            if (type.IsValueType) return v;
            if (v is AnimationCurve curve)
                return new AnimationCurve(curve.keys);
            // Nesting deeper than this is dropped as null with no warning. Unity's serializer also
            // cuts off deep nesting, but it logs a depth-limit warning.
            if (depth > 7) return null;
            var rt = v?.GetType() ?? type;
            var copy = Activator.CreateInstance(rt, true);
            if (v != null) CopyFields(v, copy, map, depth + 1);
            return copy;
        }
    }

    public partial class Transform
    {
        internal virtual void CopyFrom(Transform src)
        {
            m_LocalPosition = src.m_LocalPosition; m_LocalRotation = src.m_LocalRotation; m_LocalScale = src.m_LocalScale;
            hideFlags = src.hideFlags;
        }
    }

    public partial class RectTransform
    {
        internal override void CopyFrom(Transform src)
        {
            base.CopyFrom(src);
            if (src is RectTransform r)
            {
                m_AnchorMin = r.m_AnchorMin; m_AnchorMax = r.m_AnchorMax; m_AnchoredPosition = r.m_AnchoredPosition;
                m_SizeDelta = r.m_SizeDelta; m_Pivot = r.m_Pivot;
            }
        }
    }
}
