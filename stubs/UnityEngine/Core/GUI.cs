// Stand-in for the Unity engine (immediate-mode GUI): labels are recorded, a Button returns true after the host's GUI.Click.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed partial class GUILayoutOption { }

    public partial class GUI
    {
        public static readonly List<string> labels = new List<string>();
        static readonly HashSet<string> s_Clicks = new HashSet<string>(), s_Pending = new HashSet<string>();

        // host: the GUI button with this text returns true during the next OnGUI pass
        public static void Click(string buttonText) { s_Pending.Add(buttonText); }

        internal static void BeginFrame()
        {
            labels.Clear();
            s_Clicks.Clear();
            s_Clicks.UnionWith(s_Pending);
            s_Pending.Clear();
        }
        internal static void EndFrame() { s_Clicks.Clear(); }
        internal static void Reset() { labels.Clear(); s_Clicks.Clear(); s_Pending.Clear(); GUIUtility.systemCopyBuffer = ""; }

        public static void Label(Rect position, string text) => labels.Add(text);
        public static bool Button(Rect position, string text) => s_Clicks.Contains(text ?? "");
    }

    public partial class GUILayout
    {
        public static void Label(string text, params GUILayoutOption[] options) => GUI.labels.Add(text);
    }

    public partial class GUIUtility
    {
        public static string systemCopyBuffer { get; set; } = "";
    }
}
