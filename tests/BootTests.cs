// J1 Boot: scene 0 with "Main Camera" and Begin, frames run; the version check, the splash and its fix button.
using System.IO;
using UnityEngine;
using Xunit;

public class BootTests : World
{
    [Fact]
    public void J1_Boot_StartsSdksOnceAndRunsTheLauncher()
    {
        var log = new System.Text.StringBuilder();
        Resources.Register("first_splash", Program.MakeSplash());
        EngineHost.RegisterScene(0, Program.BuildFirstScene);
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
        SLua.LuaState.logDelegate += s => log.AppendLine(s);
        Frames(5);

        Assert.NotNull(GameObject.Find("first_splash"));
        Assert.Equal(1, MiniTapSDK.instance.fullScreenRequests);
        Assert.Equal(true, SLua.LuaState.main["RELEASE"]);
        Assert.Contains("launcher: Lua started", log.ToString());
    }
}
