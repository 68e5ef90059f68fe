// Script utilities: LuaHelper's static calls as Lua makes them, and QuickAcessUtils' folder rules.
using System.IO;
using SLua;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class ScriptUtilityTests : World
{
    /// <summary>
    /// Holds the key for exactly one Frames step, then releases it.
    /// </summary>
    static void Press(KeyCode key)
    {
        Input.SetKey(key, true);
        Frames(1);
        Input.SetKey(key, false);
    }

    [Fact]
    public void ScriptUtilities_LuaEscAndEnterListenersFollowInputAndUpdateListenerTicks()
    {
        // An EventSystem must exist so CloseInput has one to disable and OpenInput one to restore.
        var es = new GameObject("EventSystem").AddComponent<EventSystem>();
        new LuaSvr().BlockInit();
        var lua = LuaState.main;
        lua.doString("esc, ticks = 0, 0 function onEsc() esc = esc + 1 end function onTick() ticks = ticks + 1 end");
        LuaFunction onEsc = lua.getFunction("onEsc"), onTick = lua.getFunction("onTick");
        // The Lua functions are wrapped in C# actions; esc and ticks are Lua numbers, so they read
        // back as doubles.
        LuaHelper.ListenEsc(() => onEsc.call());
        LuaHelper.ListenUpdate(() => onTick.call());
        int enters = 0;
        LuaHelper.ListenEnter(() => enters++);

        // Return reaches the enter listener and Escape the esc one.
        Press(KeyCode.Return);
        Press(KeyCode.Escape);
        Assert.Equal(1.0, lua["esc"]);
        // CloseInput disables the event system, and afterwards neither key reaches its listener.
        LuaHelper.CloseInput();
        Assert.False(es.enabled);
        Press(KeyCode.Escape);
        Press(KeyCode.Return);
        Assert.Equal(1.0, lua["esc"]);
        Assert.Equal(1, enters);
        // OpenInput makes the same EventSystem current again, and Escape counts again.
        LuaHelper.OpenInput();
        Assert.Same(es, EventSystem.current);
        Press(KeyCode.Escape);
        Assert.Equal(2.0, lua["esc"]);
        // Five presses take five frames, and ticks is 5, so the update listener runs on every
        // frame, including while input is closed.
        Assert.Equal(5.0, lua["ticks"]);
    }

    [Fact]
    public void Folders_CheckEmptiesCopyRecursesDeleteReports()
    {
        // PathCombine turns the backslash into a forward slash. CheckDirectory with false reports
        // false for a folder that does not exist.
        string src = LuaHelper.PathCombine(persistent, "a\\b"), dst = LuaHelper.PathCombine(persistent, "c");
        Assert.EndsWith("/a/b", src);
        Assert.False(LuaHelper.CheckDirectory(src, false));
        Directory.CreateDirectory(src + "/sub");
        File.WriteAllText(src + "/sub/x.lua", "x");

        // The copy recurses into sub. A missing source gives false, and FileDelete on a folder
        // path gives false.
        Assert.True(LuaHelper.CopyDirectory(src, dst));
        Assert.True(LuaHelper.FileExists(dst + "/sub/x.lua"));
        Assert.False(LuaHelper.CopyDirectory(persistent + "/none", dst));
        Assert.True(LuaHelper.FileDelete(dst + "/sub/x.lua"));
        Assert.False(LuaHelper.FileExists(dst + "/sub/x.lua"));
        Assert.False(LuaHelper.FileDelete(dst + "/sub"));

        // CheckDirectory with true on an existing, non-empty folder returns true and leaves the
        // folder in place but empty.
        Assert.True(LuaHelper.CheckDirectory(src, true));
        Assert.True(LuaHelper.DirectoryExists(src));
        Assert.Empty(Directory.GetFileSystemEntries(src));
    }

    [Fact]
    public void Values_BitsBase64UrlClipboardAndConfigs()
    {
        // The right shift keeps the sign (-8 → -4), and BitNOT(5) is -6 in two's complement. 5|3 =
        // 7, 5^3 = 6 and 5&3 = 1.
        Assert.Equal(-4, LuaHelper.BitSHR(-8, 1));
        Assert.Equal(12, LuaHelper.BitSHL(3, 2));
        Assert.Equal(-6, LuaHelper.BitNOT(5));
        Assert.Equal(new[] { 7, 6, 1 }, new[] { LuaHelper.BitOR(5, 3), LuaHelper.BitXOR(5, 3), LuaHelper.BitAND(5, 3) });
        Assert.Equal(new byte[] { 0, 255, 7 }, LuaHelper.FromBase64String(LuaHelper.ToBase64String(new byte[] { 0, 255, 7 })));
        // A space becomes '+', & becomes %26, and é becomes its two UTF-8 bytes in lowercase hex.
        Assert.Equal("a+b%26%c3%a9", LuaHelper.EscapeURL("a b&é"));
        Assert.Equal("a b&é", LuaHelper.UnEscapeURL("a+b%26%c3%a9"));
        GUIUtility.systemCopyBuffer = "code";
        Assert.Equal("code", LuaHelper.GetClipBoardString());
        // AppConfig.Init fills the lists that GetAllLuaConfigs and GetAllMediators return.
        AppConfig.Init();
        Assert.Equal(new[] { "config_main" }, LuaHelper.GetAllLuaConfigs());
        Assert.Equal(new[] { "LoginMediator" }, LuaHelper.GetAllMediators());
    }

    [Fact]
    public void SetLayerCoversTheTreeAndReStartReloadsWithFreshSingletons()
    {
        var root = new GameObject("root");
        var mid = new GameObject("mid");
        var leaf = new GameObject("leaf");
        mid.transform.SetParent(root.transform, false);
        leaf.transform.SetParent(mid.transform, false);
        leaf.SetActive(false);
        // SetLayer reaches the inactive leaf too, and "UI" is Unity's built-in layer 5.
        LuaHelper.SetLayer(root.transform, "UI");
        Assert.All(new[] { root, mid, leaf }, go => Assert.Equal(5, go.layer));

        int builds = 0;
        // The builder counts scene builds, so the ReStart reload shows up as a second build.
        EngineHost.RegisterScene(0, () => { builds++; new GameObject("Main Camera").AddComponent<Camera>(); });
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
        var loader = SingtonMng.GetMono<Loader>();
        LuaHelper.ReStart();
        Frames(1);
        Assert.Equal(2, builds);
        // Unity's == treats a destroyed object as null, so the old Loader is gone and a new one
        // has been registered.
        Assert.True(loader == null);
        Assert.NotNull(SingtonMng.GetMono<Loader>());
    }
}
