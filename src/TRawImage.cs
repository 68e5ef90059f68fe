/*
 * A RawImage that hands its gray, alpha-texture, self-mask and lifecycle handling to a
 * TGUIController created per instance. The controller makes the graphic rebuild its material
 * through UpdateMatEvent. When no material has been assigned, the material getter returns the
 * controller's special material if there is one, and otherwise
 * TEffectUtils.DefaultGraphicMaterial. When selfMask is set, the generated mesh is passed through
 * TEffectUtils.ApplyPicMask.
 */
using UnityEngine;
using UnityEngine.UI;

[SLua.CustomLuaClass]
public class TRawImage : RawImage,IGrayable
{
    [SerializeField]
    protected Texture2D selfMask;

    protected TGUIController ctrl;
    /// <summary>
    /// Built in the constructor, so the controller exists before Awake and before any property
    /// setter runs.
    /// </summary>
    protected TRawImage() {
        ctrl = new TGUIController(this);
        ctrl.UpdateMatEvent = () => { this.SetMaterialDirty(); };
    }

    [SerializeField]
    protected Texture2D _alphaTex;
    public Texture2D alphaTex
    {
        get { return _alphaTex;  }
        set {
            // The controller receives both the new and the old texture before the field is
            // overwritten.
            ctrl.ChangeAlphaTex(value,_alphaTex);
            _alphaTex = value; 
        }
    }

    public void ChangeGray(int gray)
    {
        ctrl.ChangeGray(gray);
    }

    public override Material material
    {
        get
        {
            // m_Material is null when no material has been assigned explicitly.
            if (this.m_Material == null)
            {
                if (ctrl.specialMaterial != null)
                {
                    return ctrl.specialMaterial.mat;
                }
                else
                {
                    return TEffectUtils.DefaultGraphicMaterial;
                }
            }
            return base.material;
        }
        set
        {
            base.material = value;
        }
    }

    protected override void Awake()
    {
        base.Awake();
        // The self mask is applied only in play mode, before the controller's Awake receives the
        // alpha texture.
        if (Application.isPlaying)
        {
            ctrl.ChangeSelfMask(selfMask);
        }
        ctrl.Awake(alphaTex);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        ctrl.OnEnable();
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        ctrl.OnDisable();
    }

    protected override void OnTransformParentChanged()
    {
        base.OnTransformParentChanged();
        ctrl.OnTransformParentChanged();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        ctrl.OnDestroy();
    }

    protected override void OnPopulateMesh(VertexHelper vh) {
        base.OnPopulateMesh(vh);
        if (this.selfMask != null)
        {
            TEffectUtils.ApplyPicMask(this.gameObject, vh);
        }
    }
}
