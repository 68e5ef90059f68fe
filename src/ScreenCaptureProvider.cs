/*
 * Copies each rendered frame into render textures queued through static calls, then runs the
 * callbacks queued with them; requests are shared by all instances until the next OnRenderImage.
 */
using System;
using System.Collections.Generic;
using ICSharpCode.SharpZipLib.Tar;
using UnityEngine;

public class ScreenCaptureProvider : MonoBehaviour
{

    private static Action allCB = null;
    private static List<RenderTexture> rts = new List<RenderTexture>();

    public static void GetScreenTexture(RenderTexture rt, Action cb)
    {
        // Textures and callbacks are served the next rendered frame, then dropped.
        rts.Add(rt);
        if (cb != null)
            allCB += cb;
    }

    void Start()
    {

    }

    private void OnRenderImage(RenderTexture src, RenderTexture dest)
    {
        // Without this blit the camera's output would not reach dest.
        Graphics.Blit(src, dest);
        for (int i = 0; i < rts.Count; i++)
        {          
            Graphics.Blit(dest, rts[i]);
        }
        if (allCB != null)
            allCB();
        allCB = null;
        rts.Clear();
    }
}
