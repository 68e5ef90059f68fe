/*
 * Turns vertical drags of the first touch into a scroll amount for onTouchMove each frame. The
 * drag delta is scaled by 28 over screen width and its sign is flipped. For example, an upward
 * 100-pixel move on a 1080-wide screen gives about -2.59.
 */
using UnityEngine;
using SLua;
using System;

[CustomLuaClass]
public class TouchDetect : MonoBehaviour
{
    public Action<float> onTouchMove;
    void Update()
    {
        TouchInput();
    }
    void WinInput()
    {
        var delta = Input.mouseScrollDelta.y;
        if (0 != delta && (null != onTouchMove))
        {
            onTouchMove(delta);
        }
    }

    void TouchInput()
    {
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                var deltay = Input.GetTouch(0).deltaPosition.y * (28f / UnityEngine.Screen.width);
                if (null != onTouchMove)
                {
                    onTouchMove(-deltay);
                }
            }
        }
    }
}
