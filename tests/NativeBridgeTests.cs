// Native bridge: NativeExtension's static entry points, the plugin's Lua callbacks and the device stand-in.
using System;
using System.Globalization;
using com.ixvevia.ane;
using SLua;
using UnityEngine;
using Xunit;

public class NativeBridgeTests : World
{
    [Fact]
    public void NativeBridge_PersistentReceiverValuesAndLuaLoginLogout()
    {
        // BlockInit sets up LuaState.main before the script runs, so onLogin and onLogout exist as
        // globals that append to log and can be fetched with getFunction below.
        new LuaSvr().BlockInit();
        var lua = LuaState.main;
        lua.doString("log = '' function onLogin() log = log .. 'in;' end function onLogout() log = log .. 'out;' end");
        // No Receiver object exists yet; the test expects the first NativeExtension call below to
        // create it.
        Assert.Null(GameObject.Find("Receiver"));

        // After this first static call the test expects a Receiver object carrying a
        // NativeExtensionPlugin, and the value 1 for "sdk_value".
        Assert.Equal(1, NativeExtension.GetValue("sdk_value"));
        var receiver = GameObject.Find("Receiver");
        Assert.NotNull(receiver.GetComponent<NativeExtensionPlugin>());
        EngineHost.RegisterScene(0, () => { });
        // Loading scene 0 with an empty builder checks that the Receiver outlives a scene load:
        // the same object is found afterwards, and "sdk_name" reads -1.
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
        Assert.Equal(-1, NativeExtension.GetValue("sdk_name"));
        Assert.Same(receiver, GameObject.Find("Receiver"));

        // Login gets an extra null argument and Logout gets only its function. log is read with no
        // frame in between and holds "in;out;", so each callback runs before TryCall returns, in
        // call order.
        NativeExtension.TryCall("Login", lua.getFunction("onLogin"), null);
        NativeExtension.TryCall("Logout", lua.getFunction("onLogout"));
        Assert.Equal("in;out;", lua["log"]);
        // An unknown method name gives null rather than an exception, and IsFunc is false even for
        // Login, which TryCall does reach.
        Assert.Null(NativeExtension.TryCall("NoSuchMethod"));
        Assert.False(NativeExtension.IsFunc("Login"));
    }

    [Fact]
    public void DeviceCalls_ReachTheDeviceWithTheirArguments()
    {
        var culture = CultureInfo.CurrentCulture;
        // Language and locale come from the current culture, so fr-FR gives "fr" and "FR"; the
        // finally block restores the old culture for later tests.
        CultureInfo.CurrentCulture = new CultureInfo("fr-FR");
        try
        {
            Assert.Equal("fr", NativeExtension.TryCall("GetLanguage"));
            Assert.Equal("FR", NativeExtension.TryCall("GetLocale"));
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
        Assert.Equal(NAPI.getDeviceId("cb3"), NativeExtension.TryCall("GetDeviceId"));
        Assert.True((int)NativeExtension.TryCall("GetDiskFreeSizeMB") > 0);
        NativeExtension.TryCall("CopyTextToClipboard", "code 7");
        Assert.Equal("code 7", NativeExtension.TryCall("GetTextFromClipboard"));
        // JumpToApp gets three URLs, yet the recorded call holds only the first and third. Only
        // the clipboard copy and the jump appear in NAPI.calls.
        NativeExtension.TryCall("JumpToApp", "app://x", "ios://x", "https://x");
        Assert.Equal(new[] { "copyTextToClipboard(code 7)", "jumpToApp(app://x, https://x)" }, NAPI.calls);
        // A double passed where text is expected is not converted, so TryCall throws
        // InvalidCastException.
        Assert.Throws<InvalidCastException>(() => NativeExtension.TryCall("CopyTextToClipboard", 5.0));
    }

    [Fact]
    public void PlayMovie_PausesAudioUntilTheEndReportRunsInALaterUpdate()
    {
        // Audio pauses as soon as the movie starts. After one Frames step the movie no longer
        // reports playing, but audio stays paused until the step after that, when the end report
        // is handled.
        NativeExtension.TryCall("PlayMovie", "intro.mp4", true, false);
        Assert.True(AudioListener.pause);
        Assert.Equal(true, NativeExtension.TryCall("IsMoviePlaying"));
        Frames(1);
        Assert.Equal(false, NativeExtension.TryCall("IsMoviePlaying"));
        Assert.True(AudioListener.pause);
        Frames(1);
        Assert.False(AudioListener.pause);
    }

    /// <summary>
    /// Exposes the protected addCallbackFunc so the test can queue actions from worker threads.
    /// </summary>
    class CallbackReporter : NativeExtensionBase
    {
        public void Report(Action action) => addCallbackFunc(action);
    }

    [Fact]
    public void NativeCallbacks_QueuedFromOtherThreadsWhileUpdateDrainsAllRun()
    {
        var ext = new GameObject("ext").AddComponent<CallbackReporter>();
        // A first frame lets the component start before anything is queued.
        Frames(1);
        int ran = 0;
        // The three-party barrier releases both workers and the test thread together, so queuing
        // from two threads overlaps with the Frames calls that drain the queue.
        var start = new System.Threading.Barrier(3);
        var reports = new System.Threading.Tasks.Task[2];
        for (int t = 0; t < reports.Length; t++)
        {
            reports[t] = System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                start.SignalAndWait();
                // Each action increments ran, so the final count is 2 × 500000 = 1000000 only if
                // no queued action is lost or run twice.
                for (int i = 0; i < 500000; i++) ext.Report(() => ran++);
            }, System.Threading.Tasks.TaskCreationOptions.LongRunning);
        }
        start.SignalAndWait();
        while (!System.Threading.Tasks.Task.WaitAll(reports, 0))
        {
            Frames(1);
        }
        // One more frame drains actions queued after the last drain but before WaitAll saw both
        // tasks finish.
        Frames(1);
        Assert.Equal(1000000, ran);
    }
}
