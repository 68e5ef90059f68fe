using UnityEngine;

/// <summary>
/// Starts crash reporting: uncaught exceptions and error logs go to Bugly.
/// </summary>
public static class BuglyHelper
{
    const string appId = "BUGLY_APP_ID_PLACEHOLDER";

    public static void Init()
    {
        BuglyAgent.ConfigDebugMode(false);
        BuglyAgent.InitWithAppId(appId);
        BuglyAgent.EnableExceptionHandler();
    }
}
