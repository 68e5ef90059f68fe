/*
 * Tweens one material property, named shaderName, on mat as a float, a vector or a color, chosen
 * by animationType.
 */
using UnityEngine;

[SLua.CustomLuaClass]
public class ShaderAnimation : TTweenAnimation
{
    public Material mat;

    public string shaderName = "";

    public ShaderAnimationType animationType;
    public float fromF = 0;
    public float toF = 1;
    public Vector3 fromV = Vector3.zero;
    public Vector3 toV = Vector3.one;
    public Color fromC = Color.white;
    public Color toC = Color.black;

    public override void Awake()
    {
        base.Awake();
    }

    protected override void TweenPlayIntervarl(float value)
    {
        switch (animationType)
        {
            case ShaderAnimationType.Float:
                mat.SetFloat(shaderName, fromF * (1.0f - value) + toF * value);
                break;
            case ShaderAnimationType.Vector:
                // x and y blend linearly but z blends through its reciprocal: fromV.z 1 and toV.z
                // 4 at value 0.5 give 1 / (1 − 0.75 × 0.5) = 1.6 rather than 2.5.
                var tovzInverse = 1.0f / toV.z;
                var fromvzInverse = 1.0f / fromV.z;
                var inverseZ = fromvzInverse - (fromvzInverse - tovzInverse) * value;
                var lerped = Vector3.Lerp(fromV, toV, value);
                mat.SetVector(shaderName, new Vector3(lerped.x, lerped.y, 1.0f / inverseZ));
                break;
            case ShaderAnimationType.Color:
                mat.SetColor(shaderName, Color.Lerp(fromC, toC, value));
                break;
        }
    }
}
