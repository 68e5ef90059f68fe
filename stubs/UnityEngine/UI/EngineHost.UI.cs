// Stand-in for the Unity engine (player loop hooks of the UI, rendering and audio parts; see Core/EngineHost.cs).
namespace UnityEngine
{
    public static partial class EngineHost
    {
        static partial void ResetUI()
        {
            EventSystems.EventSystem.ResetAll();
            UI.Graphic.s_Dirty.Clear();
            Shader.ResetAll();
            Camera.ResetAll();
            RenderTexture.ResetAll();
            AudioListener.ResetAll();
        }
        static partial void RenderCameras() => Camera.RenderAll();
        static partial void RebuildGraphics() => UI.Graphic.RebuildDirty();
    }
}
