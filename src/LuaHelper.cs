/*
 * Static helpers exposed to Lua for input, layers, files, paths, time, bit operations and
 * encoding, plus a singleton MonoBehaviour that runs callbacks registered from Lua. The Listen
 * methods add callbacks to the instance from SingtonMng. Each frame, Update calls the Escape and
 * Enter handlers on key press, unless CloseInput has set isCloseInput, and then calls the
 * per-frame handlers.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using System;
using System.Text;
using System.IO;
using SLua;
[CustomLuaClass]
public class LuaHelper : MonoBehaviour, ISington
{
    private System.Action enterKeyDown;
    private System.Action escKeyDown;
    private System.Action eventUpdate;
    public static bool isSimualteWeakNet = false;
    public static float RandomFloat(float a, float b)
    {
        return UnityEngine.Random.Range(a, b);
    }
    private static EventSystem cacheES = null;
    private static bool isCloseInput = false;
    public static void CloseInput()
    {
        // CloseInput keeps the first EventSystem it finds in cacheES, so OpenInput can re-enable
        // that same one. Calling OpenInput before any CloseInput only clears the flag.
        isCloseInput = true;
        if (cacheES == null)
        {
            cacheES = EventSystem.current;
        }
        cacheES.enabled = false;
    }

    public static void SetLayer(Transform t, string name)
    {
        // GetComponentsInChildren with true includes t itself and inactive descendants, so the
        // whole hierarchy changes layer.
        foreach (var childTrans in t.GetComponentsInChildren<Transform>(true))
        {
            childTrans.gameObject.layer = LayerMask.NameToLayer(name);
        }
    }

    public static void OpenInput()
    {
        isCloseInput = false;
        if (cacheES != null) cacheES.enabled = true;
    }

    public static void ReStart()
    {        
        GameObject mainCamera = GameObject.Find("Main Camera");
        var camera = mainCamera.GetComponent<Camera>();
        camera.depth = 1000.0f;
        SingtonMng.Destroy();
        SceneManager.LoadScene(0);
    }

    private static DateTime UnixEpoch = new DateTime(1970, 1, 1);

    public static double GetMillisecond()
    {
        // UnixEpoch has no DateTimeKind, so the subtraction counts plain ticks and gives
        // milliseconds since the Unix epoch in UTC, as a fractional double.
        return (System.DateTime.UtcNow - UnixEpoch).TotalMilliseconds;
    }

    public static string PathCombine(string a, string b)
    {
        string str = Path.Combine(a, b);
        // Backslashes become forward slashes, so PathCombine of a\b and c gives a/b/c.
        return str.Replace("\\", "/");
    }
    public static string[] GetAllLuaConfigs()
    {
        return AppConfig.instance.allLuaConfig;
    }
    
    public static string[] GetAllMediators()
    {
        return AppConfig.instance.allMediators;
    }
    public static bool CheckDirectory(string p, bool delete)
    {
        return QuickAcessUtils.CheckDirectory(p, delete);
    }

    public static string GetPathFileName(string p)
    {
        return Path.GetFileName(p);
    }

    public static bool FileExists(string p)
    {
        return File.Exists(p);
    }

    public static bool FileDelete(string p)
    {
        // File.Delete does not throw for a missing file, so that case returns true. False means an
        // exception such as a bad path or a file in use, and that exception is logged.
        try
        {
            File.Delete(p);
            return true;
        }
        catch (Exception e)
        {
            Debug.LogError(e);
            return false;
        }
    }

    public static bool DirectoryExists(string p)
    {
        return Directory.Exists(p);
    }

    public static bool CopyDirectory(string from, string to)
    {
        return QuickAcessUtils.CopyDirectory(from, to);
    }

    public static void ListenUpdate(System.Action fun)
    {
        SingtonMng.GetMono<LuaHelper>().eventUpdate += fun;
    }

    public static void ListenEsc(System.Action fun)
    {
        SingtonMng.GetMono<LuaHelper>().escKeyDown += fun;
    }

    public static void ListenEnter(System.Action fun)
    {
        SingtonMng.GetMono<LuaHelper>().enterKeyDown += fun;
    }
    public void SingtonInit()
    {

    }
	public static void SetBuglyStatus(string open_id)
	{
		BuglyAgent.SetUserId(open_id);
	}

    public static string GetClipBoardString()
    {
        return GUIUtility.systemCopyBuffer;
    }

    public static string ConvertUnicodeToString(short num)
    {
        // The short's two bytes come out in machine byte order and are read as UTF-16
        // little-endian, so on a little-endian device 65 gives "A".
        return System.Text.Encoding.Unicode.GetString(System.BitConverter.GetBytes(num));
    }

    void Update()
    {
        // The Escape and Enter handlers are gated by isCloseInput, but eventUpdate runs every
        // frame regardless.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (escKeyDown != null)
            {
                if (!isCloseInput)
                {
                    escKeyDown();
                }
            }
        }
        if (Input.GetKeyDown(KeyCode.Return) && enterKeyDown != null && !isCloseInput)
        {
            enterKeyDown();
        }
        if (eventUpdate != null)
        {
            eventUpdate();
        }
    }
    public static int BitSHL(int num, int i)
    {
        // C# uses only the low five bits of an int shift count, so BitSHL(1, 33) returns 2.
        return num << i;
    }
    public static int BitSHR(int num, int i)
    {
        // The shift is arithmetic and keeps the sign, so BitSHR(-8, 1) returns -4.
        return num >> i;
    }
    public static int BitOR(int a, int b) { return a | b; }
    public static int BitXOR(int a, int b) { return a ^ b; }
    public static int BitAND(int a, int b) { return a & b; }

    public static int BitNOT(int num)
    {
        return ~num;
    }
    void OnDestroy()
    {
        enterKeyDown = null;
        escKeyDown = null;        
    }    
    public static string EscapeURL(string url)
    {
        return UnityEngine.Networking.UnityWebRequest.EscapeURL(url);
    }

    public static string UnEscapeURL(string url)
    {
        return UnityEngine.Networking.UnityWebRequest.UnEscapeURL(url);
    }

    public static string ToBase64String(byte[] bytes)
    {
        return System.Convert.ToBase64String(bytes);
    }
    public static byte[] FromBase64String(string s)
    {
        return System.Convert.FromBase64String(s);
    }
}
