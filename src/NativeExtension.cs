/*
 * Routes named requests from TryCallNative to Android as static calls on the Java class held in
 * clz_JavaClazz, returning the Java result or null. Names it does not match fall through to
 * NativeExtensionBase.TryCallNative, while NativeExtensionPlugin sits above it and sees each name
 * first. Arguments arrive untyped and are cast by position, so a caller passing too few or wrongly
 * typed values gets an exception rather than null. Movie playback is the one asynchronous request:
 * its completion comes back through an EventListener proxy and is queued for Unity's main loop.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;

using SLua;

public partial class NativeExtension : NativeExtensionBase
{
    /// <summary>
    /// Fully qualified Java class name that every Java call in this file is made against, paired
    /// with a Java method name.
    /// </summary>
    private string clz_JavaClazz = "com.ixvevia.ane.NAPI";

    #region NativeExtension
    public override object TryCallNative(string method, params object[] args)
    {
        switch (method)
        {
            // Unknown names go to the base class, which handles only GetMacByNetworkInterface and
            // otherwise returns null.
            default:
                return base.TryCallNative(method, args);
            // Expects args as (string file, bool canSkip, bool pause). All three are cast here, so
            // all three must be supplied even though PlayMovie has a default for the last.
            case "PlayMovie":
                PlayMovie((string)args[0], (bool)args[1], (bool)args[2]);
                break;
            case "CopyTextToClipboard":
                CopyTextToClipboard((string)args[0]);
                break;
            case "GetTextFromClipboard":
                return GetTextFromClipboard();
            case "JumpToApp":
                JumpToApp((string)args[0], (string)args[1], (string)args[2]);
                break;
            case "RestartApplication":
                RestartApplication();
                break;
            case "GetSimOperatorName":
                return GetSimOperatorName();
            case "GetDiskFreeSizeMB":
                return GetDiskFreeSizeMB();
            // The device ID request always passes the fixed channel string below rather than
            // anything from args.
            case "GetDeviceId":
                return GetDeviceId("cb3");
            case "GetImei":
                return GetImei();
            case "GetOAID":
                return GetOAID();
            case "GetMacAddress":
                return GetMacAddress();
            case "IsExistObb":
                return IsExistObb();
            case "GetLanguage":
                return GetLanguage();
            case "GetLocale":
                return GetLocale();
            case "IsMoviePlaying":
                return IsMoviePlaying();
            case "CheckPermission":
                CheckPermission((string)args[0], (string)args[1]);
                break;
            case "GetMetaDataValue":
                return GetMetaDataValue((string)args[0]);
            case "JoinQQGroup":
                // Takes two string args. Unlike the other void cases it returns directly instead
                // of breaking, with the same null result.
                JoinQQGroup((string)args[0], (string)args[1]);
                return null;
            case "HasNotch":
                return HasNotch();
            case "ReportGEvent":
                ReportGEvent((string)args[0], (string)args[1]);
                break;
            case "GetAndroidId":
                return GetAndroidId();
            case "GetOSVersion":
                return GetOSVersion();
            case "InstallAPK":
                return InstallAPK((string)args[0]);
            case "GetCachePath":
                return GetCachePath();
            case "ShareImageWithSystem":
                ShareImageWithSystem((string)args[0], (string)args[1]);
                break;
        }
        // Reached by every void case after break, so actions with no result report null to the
        // caller.
        return null;
    }
    #endregion

    #region 接口实现
    void PlayMovieFinish(string message) {
        Debug.Log("PlayMovieFinish");
        AudioListener.pause = false;
    }

    void PlayMovie(string fileName, bool canSkip, bool isPause = false) {
        // Audio stays paused until the Java side calls back through the listener once the movie
        // ends.
        AudioListener.pause = true;
        AndroidDevTools.CallJavaStatic(clz_JavaClazz, "playMovie", fileName, canSkip, new EventListener((string data) =>
        {
            // The Java callback can run off Unity's main thread, so the unpause is queued and
            // performed by NativeExtensionBase.Update on a later frame. The callback's data string
            // is not used.
            addCallbackFunc(() =>
           {
               Debug.Log("PlayMovieFinish");
               AudioListener.pause = false;
           });
        }));
    }

    void CopyTextToClipboard(string text) {
        AndroidDevTools.CallJavaStatic(clz_JavaClazz, "copyTextToClipboard", text);
    }

    string GetTextFromClipboard() {
        return AndroidDevTools.CallJavaStatic<string>(clz_JavaClazz, "getTextFromClipboard");
    }

    /// <summary>
    /// Only the Android URI and the web URL are forwarded to Java.
    /// </summary>
    void JumpToApp (string androiduri, string iosuri, string weburl) {
        AndroidDevTools.CallJavaStatic(clz_JavaClazz, "jumpToApp", androiduri, weburl);
    }

    void RestartApplication() {
        AndroidDevTools.CallJavaStatic(clz_JavaClazz, "restartApplication");
    }

    string GetSimOperatorName() {
        return AndroidDevTools.CallJavaStatic<string>(clz_JavaClazz, "getSimOperatorName");
    }

    int GetDiskFreeSizeMB() {
        return AndroidDevTools.CallJavaStatic<int>(clz_JavaClazz, "getDiskFreeSizeMB");
    }

    string GetSerial()
    {
        return AndroidDevTools.CallJavaStatic<string>(clz_JavaClazz, "getSerial");
    }

    string GetOAID () {
        return AndroidDevTools.CallJavaStatic<string>(clz_JavaClazz, "getOAID");
    }

    string GetDeviceId(string chennel)
    {
        return AndroidDevTools.CallJavaStatic<string>(clz_JavaClazz, "getDeviceId", chennel);
    }

    string GetAndroidId() {
        return AndroidDevTools.CallJavaStatic<string>(clz_JavaClazz, "getAndroidId");
    }

    string GetLanguage() {
        return AndroidDevTools.CallJavaStatic<string>(clz_JavaClazz, "getLanguage");
    }

    /// <summary>
    /// Forwards to the Java method getCountry rather than a locale-named method.
    /// </summary>
    string GetLocale() {
        return AndroidDevTools.CallJavaStatic<string>(clz_JavaClazz, "getCountry");
    }

    string GetImei() {
        return AndroidDevTools.CallJavaStatic<string>(clz_JavaClazz, "getImei");
    }

    string GetOSVersion() {
        return AndroidDevTools.CallJavaStatic<string>(clz_JavaClazz, "getOSVersion");
    }

    string GetMacAddress() {
        return AndroidDevTools.CallJavaStatic<string>(clz_JavaClazz, "getMacAddress");
    }

    bool IsExistObb() {
        return AndroidDevTools.CallJavaStatic<bool>(clz_JavaClazz, "isExistObb");
    }

    bool IsMoviePlaying() {
        return AndroidDevTools.CallJavaStatic<bool>(clz_JavaClazz, "isMoviePlaying");
    }

    void CheckPermission(string permission, string failText) {
        AndroidDevTools.CallJavaStatic(clz_JavaClazz, "checkPermission", permission, failText);
    }

    string GetMetaDataValue(string key)
    {
        return AndroidDevTools.CallJavaStatic<string>(clz_JavaClazz, "getMetaDataValue", key);
    }

    /// <summary>
    /// Only key is sent to Java, and the bool result is discarded.
    /// </summary>
    void JoinQQGroup(string groupUin, string key) {
        AndroidDevTools.CallJavaStatic<bool>(clz_JavaClazz, "joinQQGroup", key);
    }
    bool HasNotch() {
        return AndroidDevTools.CallJavaStatic<bool>(clz_JavaClazz, "hasNotch");
    }
    void ReportGEvent(string key, string info) {
        AndroidDevTools.CallJavaStatic(clz_JavaClazz, "reportGEvent", key, info);
    }

    /// <summary>
    /// Logs the path, then returns the bool that Java's installApp reports.
    /// </summary>
    bool InstallAPK(string path)
    {
        Debug.Log("Start Install APK" + path);
        return AndroidDevTools.CallJavaStatic<bool>(clz_JavaClazz, "installApp", path);
    }

    string GetCachePath()
    {
        return AndroidDevTools.CallJavaStatic<string>(clz_JavaClazz, "getCachePath");
    }

    void ShareImageWithSystem(string path, string title)
    {
        AndroidDevTools.CallJavaStatic(clz_JavaClazz, "shareImageWithSystem", path, title);
    }
    #endregion
    /// <summary>
    /// Implements the Java listener interface named in the base constructor. Java invokes proxy
    /// methods by name, so callback must keep its exact name and single string parameter.
    /// </summary>
    protected class EventListener:AndroidJavaProxy
    {
        System.Action<string> listener;
        public EventListener(System.Action<string> pCallback) : base("com.peldavex.warx.fun.EventListener") {
            listener = pCallback;
        }
        public void callback(string data)
        {
            // Runs on whichever thread Java calls from, which is why PlayMovie's handler only
            // enqueues work.
            listener.Invoke(data);
        }
    }
}
