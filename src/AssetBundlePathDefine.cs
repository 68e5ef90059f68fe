using UnityEngine;

/// <summary>
/// Folders under persistentDataPath: downloaded bundles land in downloadTmpPath, and are unpacked
/// into deCompressPath, where the Lua files are looked up first.
/// </summary>
public static class AssetBundlePathDefine
{
    public static string deCompressPath { get { return Application.persistentDataPath + "/decompress"; } }
    public static string downloadTmpPath { get { return Application.persistentDataPath + "/download_tmp"; } }
}

// Begin imports this namespace; nothing in it is used.
namespace AssetBundles
{
}
