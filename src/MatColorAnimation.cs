/*
 * Lerps the renderer's material color from from to to. Renderer.material gives the renderer its
 * own material instance, so the shared material is not changed.
 */
using UnityEngine;
using TPUIGlobalConst;

[SLua.CustomLuaClass]
public class MatColorAnimation : TTweenAnimation
{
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

    public Color from = Color.white;
    public Color to = Color.white;

    protected override void TweenPlayIntervarl(float value)
    {
        render.material.color = Color.Lerp(from, to, value);
    }
}
