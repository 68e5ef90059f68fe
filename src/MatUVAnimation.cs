/*
 * Scrolls the texture named propertyName by setting its offset to (uSpeed × value, vSpeed ×
 * value); with the defaults, value 0.5 gives (0.5, 0). The renderer is found on this object on
 * first use unless one is assigned.
 */
using UnityEngine;
using TPUIGlobalConst;

[SLua.CustomLuaClass]
[ExecuteInEditMode]
public class MatUVAnimation : TTweenAnimation
{
    public float from = 0;
    public float to = 1;
    public float uSpeed = 1;
    public float vSpeed = 0;
    public string propertyName = "_MainTex";

    private Renderer _render;
    public Renderer render
    {
        get
        {
            if (_render == null)
            {
                _render = GetComponent<Renderer>();
            }
            return _render;
        }
        set
        {
            _render = value;
        }
    }


    protected override void TweenPlayIntervarl(float value)
    {
        render.material.SetTextureOffset(propertyName, new Vector2(uSpeed * value, vSpeed * value));
    }
}
