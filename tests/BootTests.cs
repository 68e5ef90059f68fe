// Boot: scene 0 with "Main Camera" and Begin, frames run; the version check, the splash and its fix button.
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class BootTests : World
{
    /// <summary>
    /// Counts the builds of scene 0, so a reload shows up as a second build.
    /// </summary>
    int builds;

    /// <summary>
    /// Sets the app version, registers the splash resource and a scene 0 whose builder counts
    /// itself, then loads that scene.
    /// </summary>
    void Boot(string version)
    {
        Application.version = version;
        Resources.Register("first_splash", Program.MakeSplash());
        EngineHost.RegisterScene(0, () => { builds++; Program.BuildFirstScene(); });
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
    }

    /// <summary>
    /// Creates a folder under the persistent path holding one file, by default old.bytes, for the
    /// boot code to find or clear.
    /// </summary>
    string Folder(string name, string file = "old.bytes", string text = "-- old")
    {
        var dir = Path.Combine(persistent, name);
        Directory.CreateDirectory(dir);
        File.WriteAllText(Path.Combine(dir, file), text);
        return dir;
    }

    [Fact]
    public void Boot_StartsSdksOnceAndRunsTheLauncher()
    {
        var log = new System.Text.StringBuilder();
        Resources.Register("first_splash", Program.MakeSplash());
        EngineHost.RegisterScene(0, Program.BuildFirstScene);
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
        // The log handler is hooked up before any frame runs, so it catches what the launcher
        // prints.
        SLua.LuaState.logDelegate += s => log.AppendLine(s);
        Frames(5);

        Assert.NotNull(GameObject.Find("first_splash"));
        // Within five frames the splash exists, one full-screen request has been made, and Lua
        // runs with RELEASE set to true and prints the launcher line.
        Assert.Equal(1, MiniTapSDK.instance.fullScreenRequests);
        Assert.Equal(true, SLua.LuaState.main["RELEASE"]);
        Assert.Contains("launcher: Lua started", log.ToString());
    }

    [Theory]
    [InlineData("1.0.0", true)]
    [InlineData("1.1.1", true)]
    [InlineData("1.0.2", false)]
    public void VersionCheck_AnUnfitConfigInDecompressEmptiesItAndReloadsOnce(string version, bool unfit)
    {
        // The app version is 1.0.1. A stored 1.0.0 or 1.1.1 counts as unfit, so decompress is
        // emptied and the scene builds a second time, while 1.0.2 keeps the file and builds once.
        // Either way only one full-screen request is made.
        var dir = Folder("decompress", "417070436f6e666967.bytes", "{\"version\":\"" + version + "\"}");
        Boot("1.0.1");
        Frames(1);
        Assert.Equal(unfit ? 0 : 1, Directory.GetFiles(dir).Length);
        Frames(4);
        Assert.Equal(unfit ? 2 : 1, builds);
        Assert.Equal(1, MiniTapSDK.instance.fullScreenRequests);
    }

    [Fact]
    public void Launcher_IsFoundByHexNameInDecompressBeforeResources()
    {
        var log = new System.Text.StringBuilder();
        // A launcher file placed in decompress is run in place of the one from Resources, so only
        // its own print appears.
        Folder("decompress", "6c61756e63686572.bytes", "print('launcher: from decompress')");
        Boot("1.0.1");
        SLua.LuaState.logDelegate += s => log.AppendLine(s);
        Frames(5);
        Assert.Contains("launcher: from decompress", log.ToString());
        Assert.DoesNotContain("launcher: Lua started", log.ToString());
    }

    [Fact]
    public void FixButton_ShowsAfterFiveSecondsAndItsClickClearsAndRestarts()
    {
        var dirs = new[] { Folder("download_tmp"), Folder("decompress"), Folder("sql_master") };
        Boot("1.0.1");
        Frames(5);
        // The fix button comes from the splash's ReferGameObjects. It is still hidden at 4.5
        // seconds and shown by 5.5.
        var fix = (TButton)GameObject.Find("first_splash").GetComponent<ReferGameObjects>().Get("btn_fix");
        EngineHost.Run(4.5f, Dt);
        Assert.False(fix.gameObject.activeSelf);
        EngineHost.Run(1f, Dt);
        Assert.True(fix.gameObject.activeSelf);

        // The click empties download_tmp, decompress and sql_master, builds the scene again, and
        // the launcher starts once more.
        fix.OnPointerClick(new PointerEventData(EventSystem.current));
        Assert.All(dirs, d => Assert.Empty(Directory.GetFiles(d)));
        Assert.Equal(2, builds);
        var log = new System.Text.StringBuilder();
        SLua.LuaState.logDelegate += s => log.AppendLine(s);
        Frames(5);
        Assert.Contains("launcher: Lua started", log.ToString());
    }
}
