/*
 * Lets a plain Renderer take part in TPixelMask clipping. It forwards lifecycle events to a
 * TGUIController and copies the controller's special material onto the renderer. The mask field
 * starts null, and a rebuild only happens when a different mask is found. A renderer with no
 * TPixelMask above it therefore keeps its own material.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.Assertions;

/// <summary>
/// 暴露一系列的接口 to TGUIController
/// </summary>
public class TRendererMaskItem: UIBehaviour
{
    protected TGUIController ctrl;

    Renderer render;

    protected TRendererMaskItem()
    {
        ctrl = new TGUIController(this);
        // Built in the constructor so the controller exists before any lifecycle callback forwards
        // to it.
        ctrl.UpdateMatEvent = () => { SetMaterialDirty(); };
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

    protected override void Awake()
    {
        render = GetComponent<Renderer>();
        var mat = render.sharedMaterial;
        if (mat!=null)
        {
            // Captured before base.Awake so the controller can build the special material from the
            // renderer's original texture.
            ctrl._mainTex = mat.mainTexture;
        }
        base.Awake();
    }

    public void SetMaterialDirty()
    {
        if (render!=null && ctrl.specialMaterial!=null)
        {
            // Uses sharedMaterial, so the assignment does not create a per-renderer copy.
            render.sharedMaterial = ctrl.specialMaterial.mat;
        }
    }
}
