/*
 * Supplies default behaviour for the native bridge and a main-thread work queue for its
 * subclasses. TryCallNative and GetValueNative answer a few names and return null for the rest, so
 * subclasses override them and call base for anything they do not handle. Callbacks that may
 * arrive on other threads are handed to addCallbackFunc, held in a concurrent queue, and run
 * inside Update on Unity's main thread.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using SLua;

[CustomLuaClass]
public class NativeExtensionBase : MonoBehaviour
{
    protected const int FUNC_TYPE0 = 0;
    protected const int FUNC_TYPE1 = 1;
    protected const int FUNC_TYPE2 = 2;

    protected const int TYPE_DEFAULT = -1;
    protected const int TYPE_DEVICE = 0;
    protected const int TYPE_PHONE = 1;
    protected const int TYPE_PLATFORM = 2;
    protected const int TYPE_SOCIAL_FACEBOOK = 3;
    protected const int TYPE_SOCIAL_GOOGLE = 4;
    protected const int TYPE_SOCIAL_WECHAT = 5;
    protected const int TYPE_SOCIAL_QQ = 6;
    protected const int TYPE_SOCIAL_37_OVERSEA = 9;
    protected const int TYPE_SOCIAL_37 = 10;
    protected const int TYPE_SOCIAL_37_GAMEROOM = 11;
    protected const int TYPE_SOCIAL_MUZHI = 12;
    protected const int TYPE_SOCIAL_MAOER = 13;
    protected const int TYPE_SOCIAL_MC = 15;

    public virtual object IsFunc(string funcName)
    {
        return false;
    }
    public virtual object TryCallNative (string method, params object[] args)
    {
        switch (method) {
            case "GetMacByNetworkInterface":
            return GetMacByNetworkInterface();
            default:
            break;
        }
        return null;
    }

    /// <summary>
    /// Returns TYPE_DEVICE (0) for sdk_value and TYPE_DEFAULT (-1) for sdk_name, boxed as objects;
    /// any other name yields null.
    /// </summary>
    public virtual object GetValueNative (string name)
    {
        switch (name) {
            case "sdk_value":
                return TYPE_DEVICE;
            case "sdk_name":
                return TYPE_DEFAULT;
            default:
                break;
        }
        return null;
    }
    public virtual bool isFuncNative(string name)
    {
        return false;
    }

    /// <summary>
    /// Reports the first network interface's hardware address in the form PhysicalAddress.ToString
    /// produces, hex digits with no separators such as 00155D01A2B3. If there are no interfaces or
    /// the lookup throws, it returns the literal string NULL.
    /// </summary>
    public string GetMacByNetworkInterface()
    {
        string macAddress = "NULL";
        System.Net.NetworkInformation.NetworkInterface[] nics = null;
        try
        {
            nics = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces();
            if(nics.Length != 0)
                return macAddress = nics[0].GetPhysicalAddress().ToString();
        }
        catch (Exception)
        {
            return macAddress;
        }
        return macAddress;
    }

    /// <summary>
    /// Makes InitSDKS initialise the SDKs once per component instance, however often it is called.
    /// </summary>
    private bool isInitSDKs;

    public void InitSDKS() {
        if (isInitSDKs) {
            return;
        }

        isInitSDKs = true;
        BuglyHelper.Init();
        IxveViaSDK_LightGame.instance.Init();
    }

    /// <summary>
    /// Created in Start, so addCallbackFunc must not be called before this component's Start has
    /// run.
    /// </summary>
    private System.Collections.Concurrent.ConcurrentQueue<Action> actionQueue;
    void Start()
    {
        actionQueue = new System.Collections.Concurrent.ConcurrentQueue<Action>();
    }
    /// <summary>
    /// Can be called from any thread because the queue is concurrent; the action itself runs later
    /// on the main thread.
    /// </summary>
    protected void addCallbackFunc(Action action) {
        actionQueue.Enqueue(action);
    }
    void Update() {
        Action action;
        // Drains the whole queue each frame, including actions added during the drain. An
        // exception in one action leaves the rest for the next Update.
        while (actionQueue.TryDequeue(out action)) {
            action();
        }
    }

}
