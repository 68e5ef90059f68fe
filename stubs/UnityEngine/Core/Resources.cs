// Stand-in for the Unity engine (UnityEngine.Resources, TextAsset, ScriptableObject): TextAssets from Assets/Resources, other assets registered by the host.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public partial class Resources
    {
        static readonly Dictionary<string, Object> s_Assets = new Dictionary<string, Object>();

        // host: makes an asset loadable by its path under Resources (without extension)
        public static void Register(string name, Object asset) { s_Assets[name] = asset; }
        internal static void Reset() { s_Assets.Clear(); }

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null) return null;
            if (s_Assets.TryGetValue(path, out var a) && !Object.IsNull(a) && systemTypeInstance.IsInstanceOfType(a)) return a;
            if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
            {
                string baseName = Path.Combine(Application.dataPath, "Resources", path);
                foreach (var ext in new[] { ".bytes", ".txt", ".json", ".xml", ".csv", ".lua" })
                    if (File.Exists(baseName + ext))
                        return new TextAsset(File.ReadAllBytes(baseName + ext)) { name = Path.GetFileName(path) };
            }
            return null;
        }
        /// <summary>
        /// Only assets registered by the host are listed, so text files on disk that Load would
        /// find are left out, unlike Unity, whose LoadAll returns every asset in the folder.
        /// </summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            var l = new List<T>();
            string prefix = string.IsNullOrEmpty(path) ? "" : path.TrimEnd('/') + "/";
            foreach (var kv in s_Assets)
                if (kv.Key.StartsWith(prefix) && kv.Value is T t) l.Add(t);
            return l.ToArray();
        }
    }

    public partial class TextAsset : Object
    {
        readonly byte[] m_Bytes;
        public TextAsset() : this("") { }
        public TextAsset(string text) { m_Bytes = Encoding.UTF8.GetBytes(text ?? ""); }
        public TextAsset(byte[] bytes) { m_Bytes = bytes ?? new byte[0]; }
        public string text
        {
            get
            {
                int skip = m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(m_Bytes, skip, m_Bytes.Length - skip);
            }
        }
        public byte[] bytes => (byte[])m_Bytes.Clone();
        public override string ToString() => text;
    }

    public partial class ScriptableObject : Object
    {
        public ScriptableObject() { }
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.name = "";
            EngineHost.Call(so, "Awake");
            EngineHost.Call(so, "OnEnable");
            return so;
        }
    }
}
