// Each test gets a fresh world of the engine stand-in: a new scene, time at 0, its own persistent
// folder, the repository's Assets/ as dataPath. The world is static, so tests run one at a time.
using System;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public abstract class World : IDisposable
{
    public const float Dt = 1f / 30f;
    protected readonly string persistent;

    protected World()
    {
        EngineHost.Reset();
        var dir = new DirectoryInfo(AppContext.BaseDirectory);
        while (!Directory.Exists(Path.Combine(dir.FullName, "Assets", "Resources")))
        {
            dir = dir.Parent;
        }
        Application.dataPath = Path.Combine(dir.FullName, "Assets");
        persistent = Path.Combine(Path.GetTempPath(), "world-" + Guid.NewGuid().ToString("N"));
        Application.persistentDataPath = persistent;
        Application.version = "1.0.1";
        Screen.width = 1080;
        Screen.height = 1920;
        // The project's statics that a run may change.
        AppConfig.instance = null;
        TText.getValueFunc = null;
        AudioManager.preName = "";
        NotchAdjust.isNotch = false;
        AnimationTool.isPaused = false;
        AnimationTool.timeScale = 1;
        AnimationTool.isRealTime = true;
        AnimationTool.isFixedUnRealTime = false;
    }

    public virtual void Dispose()
    {
        EngineHost.Reset();
        if (Directory.Exists(persistent))
        {
            Directory.Delete(persistent, true);
        }
    }

    protected static void Frames(int count, float dt = Dt)
    {
        for (int i = 0; i < count; i++)
        {
            EngineHost.Step(dt);
        }
    }
}
