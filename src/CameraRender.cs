/*
 * Routes a camera into a RenderTexture that a RawImage displays while bound, and disables the
 * camera on unbind. Binding is judged only by whether an image is held; UnbindImage keeps rt, so
 * GetRenderTexture still returns the last texture.
 */
using UnityEngine;
using UnityEngine.UI;
using SLua;

[CustomLuaClass]
public class CameraRender : MonoBehaviour {
    RenderTexture rt;
    RawImage image;
    public Camera camera;
    int fps = 30;
    float fframe;
    void Awake()
    {
        if(null == camera)
        {
            // Falls back to the Camera on this object when none is assigned in the inspector.
            camera = GetComponent<Camera>();
        }
    }
    public void BindImage(RawImage rawImage,RenderTexture rt)
    {
        camera.enabled = true;
        image = rawImage;
        this.rt = rt;
        image.texture = rt;
        camera.targetTexture = rt;
    }

    public RenderTexture GetRenderTexture()
    {
        return this.rt;
    }

    public void UnbindImage()
    {
        image = null;
        camera.targetTexture = null;
        camera.enabled = false;
    }

    public bool IsBinding()
    {
        return (null != image);
    }
}
