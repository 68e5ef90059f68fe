// Stand-in for the mini-game SDK (MiniTapSDK): counts full-screen requests, so a host can read them.
using UnityEngine;

public class MiniTapSDK
{
    public static MiniTapSDK instance { get; private set; } = new MiniTapSDK();

    public int fullScreenRequests;

    static MiniTapSDK()
    {
        EngineHost.onReset += () => instance = new MiniTapSDK();
    }

    public void FullScreenRequest()
    {
        fullScreenRequests++;
        Debug.Log("MiniTapSDK: full-screen request");
    }
}
