// Stand-in for the company SDK (IxveViaSDK_LightGame): counts Init calls, so a host can read them.
using UnityEngine;

public class IxveViaSDK_LightGame
{
    public static IxveViaSDK_LightGame instance { get; private set; } = new IxveViaSDK_LightGame();

    public int initCount;

    static IxveViaSDK_LightGame()
    {
        EngineHost.onReset += () => instance = new IxveViaSDK_LightGame();
    }

    public void Init()
    {
        initCount++;
        Debug.Log("IxveViaSDK_LightGame: init");
    }
}
