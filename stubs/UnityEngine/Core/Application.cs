// Stand-in for the Unity engine (UnityEngine.Application, Screen): paths, version and screen size the host may set.
using System;
using System.IO;

namespace UnityEngine
{
    public partial class Application
    {
        static string s_DataPath, s_PersistentDataPath;

        public static string dataPath
        {
            get => s_DataPath ?? Path.Combine(Environment.CurrentDirectory, "Assets");
            set => s_DataPath = value;
        }
        public static string streamingAssetsPath => dataPath + "/StreamingAssets";
        public static string persistentDataPath
        {
            get
            {
                var p = s_PersistentDataPath ?? Path.Combine(Environment.CurrentDirectory, "PersistentData");
                Directory.CreateDirectory(p);
                return p;
            }
            set => s_PersistentDataPath = value;
        }
        public static string version { get; set; } = "1.0.1";
        /// <summary>
        /// Always true here; Unity gives false in the Editor outside Play mode.
        /// </summary>
        public static bool isPlaying => true;
    }

    public partial class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
    }
}
