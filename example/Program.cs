// The host: plays Unity's part for the game's first scene. It registers scene 0 as the scene holds it
// (a "Main Camera", an EventSystem and the object with Begin), the splash prefab that Loader finds by
// name, then loads scene 0 and runs frames with a fixed delta. Debug.Log prints to the console.
using UnityEngine;
using UnityEngine.EventSystems;

public static class Program
{
    public const float FrameDelta = 1f / 30f;
    public const float Seconds = 6f;

    public static int Main()
    {
        Resources.Register("first_splash", MakeSplash());
        EngineHost.RegisterScene(0, BuildFirstScene);
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
        EngineHost.Run(Seconds, FrameDelta);
        return 0;
    }

    // Scene 0 as the game's first scene holds it.
    public static void BuildFirstScene()
    {
        var cameraObject = new GameObject("Main Camera");
        cameraObject.tag = "MainCamera";
        cameraObject.AddComponent<Camera>();
        new GameObject("EventSystem").AddComponent<EventSystem>();
        new GameObject("Begin").AddComponent<Begin>();
    }

    // The splash prefab: its ReferGameObjects holds the fix button "btn_fix".
    public static GameObject MakeSplash()
    {
        var splash = new GameObject("first_splash");
        splash.SetActive(false);
        EngineHost.MakePrefab(splash);
        var button = new GameObject("btn_fix");
        button.transform.SetParent(splash.transform, false);
        var refer = splash.AddComponent<ReferGameObjects>();
        refer.monos = new Object[] { button.AddComponent<TButton>() };
        splash.SetActive(true);
        return splash;
    }
}
