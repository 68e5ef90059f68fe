// Cameras and capture: framing and easing, focus tweens, render into a RawImage, screenshots, image effects.
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CameraTests : World
{
    static readonly Color Red = new Color(1, 0, 0, 1), Blue = new Color(0, 0, 1, 1);

    static Camera Cam(string name, Color background)
    {
        var cam = new GameObject(name).AddComponent<Camera>();
        cam.backgroundColor = background;
        cam.clearFlags = CameraClearFlags.SolidColor;
        return cam;
    }

    /// <summary>
    /// Vectors count as equal within a distance of 1e-4, and both are printed on failure.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True(Vector3.Distance(expected, actual) < 1e-4f, expected + " != " + actual);
    }

    /// <summary>
    /// Makes an unparented transform at (x, 0, 0).
    /// </summary>
    static Transform At(string name, float x)
    {
        var t = new GameObject(name).transform;
        t.localPosition = new Vector3(x, 0, 0);
        return t;
    }

    [Fact]
    public void Cameras_FrameFightersEaseRenderIntoImageAndFaceTheCamera()
    {
        var main = Cam("Main Camera", Red);
        main.tag = "MainCamera";
        main.transform.position = new Vector3(0, 3, -10);
        main.transform.rotation = Quaternion.Euler(30, 0, 0);
        var auto = main.gameObject.AddComponent<AutoFocusCamera>();
        var bar = new GameObject("hp").AddComponent<FaceToCamera>();
        var b = At("b", 4);
        // With fighters at -2 and 4, the camera centres x on their midpoint 1 and moves from z -10
        // to -6 at height 3. The health bar takes on the camera's rotation.
        auto.SetObj(At("a", -2).gameObject);
        auto.SetObj(b.gameObject);
        Frames(1);
        Near(new Vector3(1, 3, -6), main.transform.position);
        Assert.Equal(main.transform.rotation, bar.transform.rotation);
        // With the tween on, b jumping to 8 moves the camera only part of the way in one frame,
        // from x 1 to 1.05.
        auto.StartTween();
        b.localPosition = new Vector3(8, 0, 0);
        Frames(1);
        Assert.Equal(1.05f, main.transform.position.x, 4);
        // After 62 frames, x is 3, the midpoint of -2 and 8, and z is -10 for the wider spread.
        auto.StopTween();
        Frames(62);
        Near(new Vector3(3, 3, -10), main.transform.position);
        // With lockX set, x stays at 3 however far b moves.
        auto.lockX = true;
        b.localPosition = new Vector3(20, 0, 0);
        Frames(1);
        Assert.Equal(3f, main.transform.position.x, 4);

        var render = Cam("role cam", Blue).gameObject.AddComponent<CameraRender>();
        var image = new GameObject("img").AddComponent<RawImage>();
        var rt = new RenderTexture(8, 8, 0);
        // BindImage renders the camera into rt and shows rt in the RawImage, and one frame fills
        // it with the blue background. UnbindImage then disables the camera.
        render.BindImage(image, rt);
        Frames(1);
        Assert.Same(rt, image.texture);
        Assert.Equal(Blue, rt.GetPixel(3, 3));
        render.UnbindImage();
        Assert.False(render.IsBinding() || render.camera.enabled);
    }

    [Fact]
    public void FocusTarget_TweensInThenBackToRest()
    {
        // The object's fields are set while it is inactive, and it is only activated once they are
        // all in place.
        var go = new GameObject("focus");
        go.SetActive(false);
        go.transform.localPosition = new Vector3(0, 5, -10);
        var focus = go.AddComponent<FocusTarget>();
        focus.focusTrans = new GameObject("look");
        focus.offset = new Vector3(0, 1, -3);
        focus.rotation = new Vector3(20, 0, 0);
        focus.TransOffset = Vector3.up;
        go.SetActive(true);
        FocusTarget done = null;
        focus.finishCallBack = f => done = f;
        // StartFocus eases from the rest position (0, 5, -10) to the offset and rotation, so y
        // lies between 5 and 1 after fifteen frames. It also moves focusTrans to the target plus
        // TransOffset, (2, 1, 0). At the end the callback receives this FocusTarget.
        focus.StartFocus(At("target", 2).gameObject);
        Frames(15);
        Assert.InRange(go.transform.localPosition.y, 1.5f, 4.5f);
        Frames(16);
        Near(focus.offset, go.transform.localPosition);
        Assert.InRange(Quaternion.Angle(Quaternion.Euler(20, 0, 0), go.transform.localRotation), 0f, 0.01f);
        Near(new Vector3(2, 1, 0), focus.focusTrans.transform.localPosition);
        Assert.Same(focus, done);
        // StopFocus eases back to the position held before StartFocus and returns focusTrans to
        // zero.
        focus.StopFocus();
        Frames(31);
        Near(new Vector3(0, 5, -10), go.transform.localPosition);
        Near(Vector3.zero, focus.focusTrans.transform.localPosition);
    }

    [Fact]
    public void Capture_ShotWritesPngOnceAndImageEffectsFeedEachFrame()
    {
        // The screen is 16 by 8. The shot camera clears to red, and the main camera, carrying the
        // blur and the capture provider, clears to blue.
        Screen.width = 16;
        Screen.height = 8;
        var shotCam = Cam("shot", Red);
        var shot = shotCam.gameObject.AddComponent<CameraShot>();
        shot.cameraForRender = shotCam;
        var main = Cam("main", Blue);
        var blur = main.gameObject.AddComponent<GaussianBlur>();
        main.gameObject.AddComponent<ScreenCaptureProvider>();
        var path = Path.Combine(Application.persistentDataPath, "shot.png");
        var copy = new RenderTexture(4, 4, 0);
        int shots = 0, captured = 0;
        Frames(1);
        // Both captures are requested in the same frame. After four frames the png has been
        // written once with the red background, and copy holds blue.
        shot.GetScreenTexture(() => shots++, path);
        ScreenCaptureProvider.GetScreenTexture(copy, () => captured++);
        Frames(4);
        Assert.Equal(1, shots);
        var png = new Texture2D(1, 1);
        Assert.True(png.LoadImage(File.ReadAllBytes(path)));
        Assert.Equal(Red, png.GetPixel(5, 5));
        Assert.Equal(Blue, copy.GetPixel(1, 1));
        // Turning the main camera red afterwards leaves copy blue and the callback count at 1, so
        // the capture happens only once.
        main.backgroundColor = Red;
        Frames(1);
        Assert.Equal(Blue, copy.GetPixel(1, 1));
        Assert.Equal(1, captured);
        // The private _mat field is read by reflection; its _offsets vector must carry BlurRadius
        // in x.
        var mat = (Material)typeof(GaussianBlur).GetField("_mat", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(blur);
        Assert.Equal(new Vector4(blur.BlurRadius, 0, 0, 0), mat.GetVector("_offsets"));
    }
}
