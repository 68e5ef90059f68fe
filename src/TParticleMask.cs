/*
 * Draws a quad with a shared "UI/ParticleMask" material that covers this object's RectTransform.
 * The mesh is a unit square centred on the transform origin, and localScale is set to the rect's
 * width and height, so the quad matches the rect when the pivot is at the centre. The mesh and the
 * material are static, so all instances share them. ExecuteInEditMode makes this run in the editor
 * too, and the renderer and filter are hidden from the inspector.
 */
using UnityEngine;
using UnityEngine.EventSystems;

[ExecuteInEditMode]
[RequireComponent(typeof(RectTransform), typeof(MeshRenderer), typeof(MeshFilter))]
public class TParticleMask : UIBehaviour
{
    public int renderQueue;

    RectTransform rt
    {
        get
        {
            if (_rt == null)
                _rt = GetComponent<RectTransform> ();
            return _rt;
        }
    }
    RectTransform _rt;

    MeshRenderer mr
    {
        get
        {
            if (_mr == null)
                _mr = GetComponent<MeshRenderer> ();
            return _mr;
        }
    }
    MeshRenderer _mr;

    MeshFilter mf
    {
        get
        {
            if (_mf == null)
                _mf = GetComponent<MeshFilter> ();
            return _mf;
        }
    }
    MeshFilter _mf;

    //用于定位的mesh
    static Mesh mesh
    {
        get
        {
            if (_mesh == null)
            {
                _mesh = new Mesh ();
                // The vertices span -0.5 to +0.5, so a scale of (w,h) gives a quad exactly w by h.
                _mesh.vertices = new Vector3[]
                {
            new Vector3(-.5f, -.5f, 0),
            new Vector3(+.5f, -.5f, 0),
            new Vector3(+.5f, +.5f, 0),
            new Vector3(-.5f, +.5f, 0)
                };
                _mesh.triangles = new int[] { 0, 3, 1, 1, 3, 2 };
            }
            return _mesh;
        }
    }
    static Mesh _mesh;

    static Material mat
    {
        get
        {
            // Unity's bool check also recreates the material after the old one has been destroyed.
            if (!_mat)
                _mat = new Material (Shader.Find ("UI/ParticleMask"));
            return _mat;
        }
    }
    static Material _mat;

    protected override void Awake()
    {
        base.Awake();
        // A renderQueue of zero or less leaves the renderer's sorting order unchanged.
        if (renderQueue > 0){
            mr.sortingOrder = renderQueue;
        }
        mr.material = mat;
        mf.mesh = mesh;
        mr.hideFlags = HideFlags.HideInInspector;
        mf.hideFlags = HideFlags.HideInInspector;
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // Fits the size on enable as well as on each later change to the rect.
        OnRectTransformDimensionsChange();
    }

    protected override void OnRectTransformDimensionsChange()
    {
        // A 300x100 rect gives a scale of (300,100,1), stretching the unit quad to 300x100.
        rt.localScale = new Vector3(rt.rect.width, rt.rect.height, 1);
    }
}
