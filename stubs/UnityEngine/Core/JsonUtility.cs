// Stand-in for the Unity engine (UnityEngine.JsonUtility): JSON into serialised fields (public or [SerializeField]).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;

namespace UnityEngine
{
    public static partial class JsonUtility
    {
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (string.IsNullOrEmpty(json) || objectToOverwrite == null) return;
            try
            {
                using (var doc = JsonDocument.Parse(json)) Fill(objectToOverwrite, doc.RootElement);
            }
            catch (JsonException e) { throw new ArgumentException("JSON parse error: " + e.Message); }
        }

        static void Fill(object target, JsonElement e)
        {
            if (e.ValueKind != JsonValueKind.Object) throw new ArgumentException("JSON parse error: an object was expected.");
            foreach (var f in Object.SerializedFields(target.GetType()))
                if (!typeof(Object).IsAssignableFrom(f.FieldType) && e.TryGetProperty(f.Name, out var v))
                    f.SetValue(target, Read(v, f.FieldType, f.GetValue(target)));
        }

        static object Read(JsonElement v, Type t, object current)
        {
            var k = v.ValueKind;
            if (t == typeof(string)) return k == JsonValueKind.String ? v.GetString() : k == JsonValueKind.Null ? null : v.GetRawText();
            if (t == typeof(bool)) return k == JsonValueKind.True || (k == JsonValueKind.Number && v.GetDouble() != 0);
            if (t.IsEnum || t.IsPrimitive)
            {
                if (k != JsonValueKind.Number) return Activator.CreateInstance(t);
                if (t.IsEnum) return Enum.ToObject(t, v.TryGetInt64(out long el) ? el : (long)v.GetDouble());
                if (t == typeof(float) || t == typeof(double)) return Convert.ChangeType(v.GetDouble(), t, CultureInfo.InvariantCulture);
                return Convert.ChangeType(v.TryGetInt64(out long l) ? l : (long)v.GetDouble(), t, CultureInfo.InvariantCulture);
            }
            bool isList = t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
            if (t.IsArray || isList)
            {
                var et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                var items = new List<object>();
                if (k == JsonValueKind.Array) foreach (var e in v.EnumerateArray()) items.Add(Read(e, et, null));
                if (isList) { var list = (IList)Activator.CreateInstance(t); foreach (var i in items) list.Add(i); return list; }
                var a = Array.CreateInstance(et, items.Count);
                for (int i = 0; i < a.Length; i++) a.SetValue(items[i], i);
                return a;
            }
            object o = current ?? Activator.CreateInstance(t, true);
            if (k == JsonValueKind.Object) Fill(o, v);
            return o;
        }
    }
}
