/*
 * Boots the Lua runtime. BeginLua creates a LuaSvr and installs LoaderDel so modules are read from
 * encrypted files. It then runs the decrypted macro.bytes chunk from StreamingAssets, sets RELEASE
 * = true and runs the launcher module. OnDestroy removes the loader and shuts the runtime down.
 */
using UnityEngine;
using SLua;
using System.IO;

public class SLuaEntry : MonoBehaviour, ISington
{
    string[] luaEncodePaths;
    LuaSvr lua;
    public static SLuaEntry instance { get { return SingtonMng.GetMono<SLuaEntry>(); } }

    public void BeginLua()
    {
        luaEncodePaths = new string[] {
            AssetBundlePathDefine.deCompressPath,
        };
        lua = new LuaSvr();
        lua.BlockInit();
        
        LuaState.loaderDelegate = LoaderDel;
        string path = "macro.bytes";
        var data = Loader.BlockLoadBytes(Path.Combine(Application.streamingAssetsPath, path));
        // Decrypt's return value is not kept, and the same array goes on to UnZipOneFile and
        // doBuffer.
        CustomCryptograph.Decrypt(data, "MACRO_KEY_PLACEHOLDER");
        data = LuaZipHelper.UnZipOneFile(data);

        object ret;
        lua.luaState.doBuffer(data, "tmp", out ret);
        lua.luaState.doString("RELEASE = true");
        lua.luaState.doFile("launcher");
    }

    private byte[] LoaderDel(string moduleName)
    {
        // Module names map to hex-encoded file names. Each folder in luaEncodePaths is tried in
        // order for name.bytes and the first hit wins; after that Resources is tried, and null
        // comes back when neither has the module.
        string fileName = SlothALG.EncodeHexString(moduleName);

        for (int i = 0; i < luaEncodePaths.Length; ++i)
        {
            string path = Path.Combine(luaEncodePaths[i], fileName + ".bytes");
            if (File.Exists(path))
            {
                byte[] bytes = File.ReadAllBytes(path);
                bytes = DealLuaBytes(bytes);
                return bytes;
            }
        }

        var textAsset = Resources.Load<TextAsset>(fileName);
        if (textAsset == null) return null;
        var assetBytes = textAsset.bytes;
        assetBytes = DealLuaBytes(assetBytes);
        return assetBytes;
    }

    private byte[] DealLuaBytes(byte[] bytes)
    {
        CustomCryptograph.Decrypt(bytes, "LUA_KEY_PLACEHOLDER");
        bytes = LuaZipHelper.UnZipOneFile(bytes);
        return bytes;
    }
    void OnDestroy()
    {
        if (lua != null)
        {
            LuaState.loaderDelegate = null;
            lua.Destroy();
            lua.luaState.Close();
            lua = null;
        }
    }

	public void SingtonInit ()
	{
	}
}
