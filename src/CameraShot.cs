/*
 * Saves a PNG of what cameraForRender draws. Start redirects that camera into a screen-sized
 * RenderTexture. GetScreenTexture waits two frame ends and then stores the path and callback. The
 * next OnRenderObject reads the texture, writes the file and calls the callback once. instance
 * refers to the most recently awakened component.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using SLua;
/// <summary>
/// 屏幕截图工具
/// </summary>
[CustomLuaClass]
public class CameraShot:MonoBehaviour {

    public Camera cameraForRender;
    public static CameraShot instance;
    RenderTexture rt ;
    Action callback;
    string path;
    public void GetScreenTexture(Action cb,string _path)
    {
        StartCoroutine(LaterRender(cb,_path));
    }

    /// <summary>
    /// Only arms the capture; the pixels are read later in OnRenderObject once callback is
    /// non-null, and a second request before then overwrites the path and callback.
    /// </summary>
    IEnumerator LaterRender(Action cb,string _path)
    {
	    yield return new WaitForEndOfFrame();
	    yield return new WaitForEndOfFrame();
	    path = _path;
	    callback = cb;
    }

    void Awake() {
		instance = this;
    }

    void Start() {
        rt = new RenderTexture(Screen.width, Screen.height, 0, RenderTextureFormat.ARGB32);
        cameraForRender.targetTexture = rt;
        cameraForRender.forceIntoRenderTexture = true;
    }
    void CaptureScreen(string _path = null)
    {
        Debug.Log("rt :" + (rt==null));
        Texture2D s = new Texture2D(rt.width,rt.height,TextureFormat.RGB24,false);
        RenderTexture.active = rt;
        s.ReadPixels(new Rect(0,0,rt.width,rt.height),0,0);
        s.Apply();
        RenderTexture.active = null;
        // A null path writes Screenshot.png under the data folder.
        if (_path==null)
        {
            _path = Application.dataPath + "/Screenshot.png";
        }
        byte[] byt = s.EncodeToPNG();
        Destroy(s);
        string p = _path;
        File.WriteAllBytes(p,byt);
        Debug.Log(string.Format("截屏了一张图片:\u00a0{0}",p));
    }

    void OnRenderObject() {
        if (callback!=null)
        {
            CaptureScreen(path);
            callback();
            // Cleared after the call so each request captures once.
            callback=null;
        }
    }
}
