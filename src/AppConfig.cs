using UnityEngine;

/// <summary>
/// The build's config: its version and the Lua config and mediator lists. Read from the JSON
/// TextAsset Resources/AppConfig; when there is none, instance is null.
/// </summary>
public class AppConfig : ScriptableObject
{
    public static AppConfig instance;

    public string version;
    public string[] allLuaConfig;
    public string[] allMediators;

    public static void Init()
    {
        var asset = Resources.Load<TextAsset>("AppConfig");
        if (asset == null)
        {
            instance = null;
            return;
        }
        instance = CreateInstance<AppConfig>();
        JsonUtility.FromJsonOverwrite(asset.text, instance);
    }
}
