/*
 * An Image that renders through its own Unlit/Puzzle material and binds alpha-split, puzzle and
 * puzzle-alpha textures to shader slots. Each setter stores its value and pushes it into the
 * material at once. Because the material is created per component, values such as _UVOffset
 * written by PuzzleComponent.Fill stay with one piece.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using SLua;


/// <summary>
/// 上下加入mask和alphatex加入shader
/// </summary>
public class PuzzleImage : Image
{
    Texture2D _alphaTex;

    Sprite _puzzleTex;

    Texture2D _puzzleAlphaTex;

    Material _mat;

    public Texture2D alphaTex
    {
        set
        {
            _alphaTex = value;
            material.SetTexture("_AlphaTex", _alphaTex);
        }
        get
        {
            return _alphaTex;
        }
    }

    public Sprite puzzleTex
    {
        set
        {
            _puzzleTex = value;
            // The value must not be null, because its texture is read right away.
            material.SetTexture("_PuzzleTex", _puzzleTex.texture);
        }
        get
        {
            return _puzzleTex;
        }
    }

    public Texture2D puzzleAlphaTex
    {
        set
        {
            _puzzleAlphaTex = value;
            material.SetTexture("_PuzzleAlphaTex", _puzzleAlphaTex);
        }
        get
        {
            return _puzzleAlphaTex;
        }
    }

    public override Material material
    {
        set
        {
            _mat = value;
        }
        get
        {
            // Created on first access, so the texture setters always have a material to write to,
            // provided the shader is found.
            if (_mat == null)
            {
                _mat = new Material(Shader.Find("Unlit/Puzzle"));
            }
            return _mat;
        }
    }

	protected override void Awake()
	{
        base.Awake();
        if (sprite != null)
        {
            // Reads the sprite's separate alpha texture, if any, before the first draw.
            alphaTex = sprite.associatedAlphaSplitTexture;
        }
        if (puzzleTex != null)
        {
            puzzleAlphaTex = puzzleTex.associatedAlphaSplitTexture;
        }
    }

	protected override void OnPopulateMesh(VertexHelper toFill)
	{
        base.OnPopulateMesh(toFill);
        TEffectUtils.ApplyPicMask(gameObject, toFill);
    }
}
