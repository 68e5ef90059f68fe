using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Loads assets by name. As with an asset bundle, the result arrives on a later frame; the
/// loads run as coroutines on the one persistent Loader. Sprites are looked up in their atlas
/// first, everything else (and sprites no atlas holds) in Resources.
/// </summary>
public class Loader : MonoBehaviour, ISington
{
    // Loaded assets by name, and how many loads of each have not been unloaded yet.
    Dictionary<string, UnityEngine.Object> assets = new Dictionary<string, UnityEngine.Object>();
    Dictionary<string, int> users = new Dictionary<string, int>();

    public static void LoadAsset(string name, Action<UnityEngine.Object> onLoaded, Action onFailed, Type type = null)
    {
        var loader = SingtonMng.GetMono<Loader>();
        loader.StartCoroutine(loader.Load(name, onLoaded, onFailed, type));
    }

    public static byte[] BlockLoadBytes(string path)
    {
        return File.ReadAllBytes(path);
    }

    /// <summary>
    /// Gives back one load of name; the asset is dropped when no load holds it.
    /// </summary>
    public static void UnLoadAssetWithName(string name)
    {
        var loader = SingtonMng.GetMono<Loader>();
        int n;
        if (!loader.users.TryGetValue(name, out n))
        {
            return;
        }
        if (n > 1)
        {
            loader.users[name] = n - 1;
            return;
        }
        loader.users.Remove(name);
        loader.assets.Remove(name);
    }

    IEnumerator Load(string name, Action<UnityEngine.Object> onLoaded, Action onFailed, Type type)
    {
        yield return null;
        UnityEngine.Object asset;
        if (!assets.TryGetValue(name, out asset) || !asset || (type != null && !type.IsInstanceOfType(asset)))
        {
            asset = Find(name, type);
        }
        if (!asset)
        {
            if (onFailed != null)
            {
                onFailed();
            }
            yield break;
        }
        assets[name] = asset;
        int n;
        users.TryGetValue(name, out n);
        users[name] = n + 1;
        if (onLoaded != null)
        {
            onLoaded(asset);
        }
    }

    static UnityEngine.Object Find(string name, Type type)
    {
        if (type == typeof(Sprite))
        {
            var sprite = AtlasRelative.GetSprite(name);
            if (sprite)
            {
                return sprite;
            }
        }
        return Resources.Load(name, type ?? typeof(UnityEngine.Object));
    }

    public void SingtonInit()
    {
    }
}
