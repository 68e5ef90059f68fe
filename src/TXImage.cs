/*
 * An Image that hands its alpha texture, grey level and lifecycle events to a TGUIController built
 * in its constructor. When the controller raises UpdateMatEvent, the graphic marks its material
 * dirty, and Unity reads the material getter again on the next canvas update. That read can then
 * return the controller's generated material.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An Image whose alpha texture, grey and mask materials are kept by a TGUIController, as in
/// TRawImage.
/// </summary>
[SLua.CustomLuaClass]
public class TXImage : Image, IGrayable
{
    protected TGUIController ctrl;

    protected TXImage()
    {
        ctrl = new TGUIController(this);
        ctrl.UpdateMatEvent = () => { this.SetMaterialDirty(); };
    }

    [SerializeField]
    protected Texture2D _alphaTex;
    public Texture2D alphaTex
    {
        get { return _alphaTex; }
        set
        {
            // The controller is given both the new and the old texture, so it must be called
            // before _alphaTex is overwritten.
            ctrl.ChangeAlphaTex(value, _alphaTex);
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
            // Without an explicit material: the controller's generated one, else the shared default.
            if (this.m_Material == null)
            {
                if (ctrl.specialMaterial != null)
                {
                    return ctrl.specialMaterial.mat;
                }
                return TEffectUtils.DefaultGraphicMaterial;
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
        // The serialized texture is passed in here because Unity writes _alphaTex directly when
        // loading, without running the alphaTex setter.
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
}
