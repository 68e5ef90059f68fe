// Stand-in for the Bugly crash-report SDK (BuglyAgent): records what was set up, so a host can read it.
using UnityEngine;

public static class BuglyAgent
{
    public static int initCount;
    public static string appId;
    public static bool debugMode;
    public static bool exceptionHandlerEnabled;
    public static string userId;

    static BuglyAgent()
    {
        EngineHost.onReset += () =>
        {
            initCount = 0;
            appId = userId = null;
            debugMode = exceptionHandlerEnabled = false;
        };
    }

    public static void ConfigDebugMode(bool enable)
    {
        debugMode = enable;
    }

    /// <summary>
    /// Nothing is started here, whereas Bugly's InitWithAppId starts crash reporting for the app
    /// id.
    /// </summary>
    public static void InitWithAppId(string id)
    {
        initCount++;
        appId = id;
        Debug.Log("BuglyAgent: init " + id);
    }

    public static void EnableExceptionHandler()
    {
        exceptionHandlerEnabled = true;
    }

    public static void SetUserId(string id)
    {
        userId = id;
        Debug.Log("BuglyAgent: user " + id);
    }
}
