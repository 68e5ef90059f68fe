// Render settings: global fog, LOD switching, UV scrolling, light direction and the fps label.
using UnityEngine;
using Xunit;

public class RenderSettingTests : World
{
    /// <summary>
    /// The object is kept inactive while type, level and, for LODCtrlMono, an FPS component in
    /// monos are set, so the control sees them when it is enabled.
    /// </summary>
    static T Lod<T>(LODCtrlType type, LODLevel show) where T : Component
    {
        var go = new GameObject(type + "" + show);
        go.SetActive(false);
        var c = go.AddComponent<T>();
        if (c is LODCtrl l) { l.type = type; l.showLevel = show; }
        if (c is LODCtrlMono m) { m.type = type; m.showLevel = show; m.monos = new Object[] { go.AddComponent<FPS>() }; }
        go.SetActive(true);
        return c;
    }

    [Fact]
    public void RenderSettings_FogLodUvLightAndFps()
    {
        var fog = new GameObject("fog").AddComponent<MapFogRender>();
        fog.entitys = new[] { new MapFogRender.FogEntity(), new MapFogRender.FogEntity { start = 10, end = 50, color = Color.black } };
        // After ResetFog(2) the globals hold the second entity: black, with start 10 and 40 = end
        // 50 minus start.
        fog.ResetFog(1);
        fog.ResetFog(2);
        Assert.Equal(Color.black, Shader.GetGlobalColor("wx_FogColor"));
        Assert.Equal(new Vector4(10, 40, 0, 0), Shader.GetGlobalVector("wx_FogParams"));

        // At High both GreaterEqualThan(High) controls are on. Setting Low makes
        // Shader.globalMaximumLOD 200, hides the object and disables the FPS component; back at
        // High both return.
        LODCtrl.SetLODLevel(LODLevel.High);
        var obj = Lod<LODCtrl>(LODCtrlType.GreaterEqualThan, LODLevel.High);
        var comp = Lod<LODCtrlMono>(LODCtrlType.GreaterEqualThan, LODLevel.High);
        LODCtrl.SetLODLevel(LODLevel.Low);
        Assert.Equal(200, Shader.globalMaximumLOD);
        Assert.False(obj.gameObject.activeSelf || ((FPS)comp.monos[0]).enabled);
        LODCtrl.SetLODLevel(LODLevel.High);
        Assert.True(obj.gameObject.activeSelf && ((FPS)comp.monos[0]).enabled);

        var mr = new GameObject("water").AddComponent<MeshRenderer>();
        mr.sharedMaterial = new Material(Shader.Find("Unlit"));
        var uv = mr.gameObject.AddComponent<UVAnimation>();
        uv.uSpeed = 0.5f;
        var light = new GameObject("light").AddComponent<LightEditor>();
        light.mat = mr.sharedMaterial;
        light.transform.localEulerAngles = new Vector3(0, 90, 0);
        // After 40 frames the UV offset has moved 0.5 per unit of time. A 90° yaw gives a
        // _LightDir x of -1, and the fps label parses to about 30.
        Frames(40);
        Assert.Equal(40 * Dt * 0.5f, mr.material.GetTextureOffset("_MainTex").x, 4);
        Assert.Equal(-1, light.mat.GetVector("_LightDir").x, 4);
        var label = GUI.labels.Find(s => s.StartsWith("fps:"));
        Assert.Equal(30, float.Parse(label.Substring(4), System.Globalization.CultureInfo.InvariantCulture), 1);
    }

    [Fact]
    public void Lod_EqualAndLessKeepToTheirLevelAndUserHiddenStaysHidden()
    {
        // At Middle, Equal(Middle) shows and LessEqualThan(Low) is hidden; at Low they swap. An
        // object hidden by the user stays hidden even though Low meets its LessEqualThan(High)
        // rule.
        LODCtrl.SetLODLevel(LODLevel.Middle);
        var equal = Lod<LODCtrl>(LODCtrlType.Equal, LODLevel.Middle).gameObject;
        var less = Lod<LODCtrl>(LODCtrlType.LessEqualThan, LODLevel.Low).gameObject;
        var user = Lod<LODCtrl>(LODCtrlType.LessEqualThan, LODLevel.High).gameObject;
        Assert.True(equal.activeSelf);
        Assert.False(less.activeSelf);
        user.SetActive(false);
        LODCtrl.SetLODLevel(LODLevel.Low);
        Assert.False(equal.activeSelf);
        Assert.True(less.activeSelf);
        Assert.False(user.activeSelf);
    }
}
