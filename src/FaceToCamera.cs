using UnityEngine;
using SLua;

/// <summary>
/// Keeps its object turned the way the camera looks (a billboard), after everything has moved
/// each frame. With forceMainCamera the camera is always Camera.main.
/// </summary>
[CustomLuaClass]
public class FaceToCamera : MonoBehaviour
{
    public Camera toCamera;
    public bool forceMainCamera;
    bool facing;

    public void SetCamera(Camera camera)
    {
        toCamera = camera;
        forceMainCamera = false;
        Face();
    }

    public void OnEnable()
    {
        facing = true;
        Face();
    }

    public void OnDisable()
    {
        facing = false;
    }

    void LateUpdate()
    {
        if (facing)
        {
            Face();
        }
    }

    void Face()
    {
        if (forceMainCamera || toCamera == null)
        {
            toCamera = Camera.main;
        }
        if (toCamera != null)
        {
            transform.rotation = toCamera.transform.rotation;
        }
    }
}
