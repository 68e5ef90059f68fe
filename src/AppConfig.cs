using System.IO;
using UnityEngine;

/// <summary>
/// The build's config: its version and the Lua config and mediator lists. Read from the JSON file
/// that the decompress folder holds under its hex name, as the Lua files are, else from the TextAsset
/// Resources/AppConfig; when there is neither, instance is null.
/// </summary>
public class AppConfig : ScriptableObject
{
    public static AppConfig instance;

    public string version;
    public string[] allLuaConfig;
    public string[] allMediators;

    public static void Init()
    {
        string path = Path.Combine(AssetBundlePathDefine.deCompressPath, SlothALG.EncodeHexString("AppConfig") + ".bytes");
        string text;
        if (File.Exists(path))
        {
            text = File.ReadAllText(path);
        }
        else
        {
            var asset = Resources.Load<TextAsset>("AppConfig");
            if (asset == null)
            {
                instance = null;
                return;
            }
            text = asset.text;
        }
        instance = CreateInstance<AppConfig>();
        JsonUtility.FromJsonOverwrite(text, instance);
    }
}
