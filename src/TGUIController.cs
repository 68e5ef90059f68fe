/*
 * Builds and tracks the special material of one UI behaviour and keeps the enclosing TPixelMask's
 * counts in step. Each state change (gray, SDF, alpha texture, parent mask) runs RemoveMaterail,
 * updates the field, then runs AddMaterial, so each HandleMat on a mask is matched by a RemoveMat.
 * The owner's lifecycle callbacks decide when the parent mask is looked up.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.EventSystems;

public class TGUIController
{
    public GUIMaterialData specialMaterial;

    public Texture _mainTex;

    public TPixelMask mask;

    public Action UpdateMatEvent;

    Texture2D alphaTex;

    Texture2D selfMaskTex;

    bool isSDF=false;

    bool isNeedCheckOnEnable=true;

    int gray=-1;

    UIBehaviour obj;

    public TGUIController(UIBehaviour obj)
    {
        this.obj = obj;
    }

    public void AddMaterial()
    {
        // A result that differs from the stored one is kept, and UpdateMatEvent lets the owner
        // apply it. The mask is told either way, so its count for this id rises on every call.
        var mat_data= TEffectUtils.GetGraphicMaterial(obj.gameObject, alphaTex, mask, gray,_mainTex,isSDF,selfMaskTex);

        if (mat_data!=specialMaterial)
        {
            specialMaterial = mat_data;
            UpdateMatEvent();
        }

        if (mask != null)
        {
            mask.HandleMat(mat_data);
        }
    }

    public void RemoveMaterail()
    {
        TEffectUtils.ClearMaterial(obj.gameObject, specialMaterial);
        if (mask != null)
        {
            mask.RemoveMat(specialMaterial);
        }
        specialMaterial = null;
    }

    public void ChangeGray(int gray)
    {
        if (gray != this.gray)
        {
            RemoveMaterail();
            this.gray = gray;
            //不为空会自动添加
            AddMaterial();
        }
    }

    public void SetSDF(bool v)
    {
        if (isSDF != v)
        {
            RemoveMaterail();
            isSDF = v;
            AddMaterial();
        }
    }

    public void ChangeSelfMask(Texture2D value)
    {
        // Only stores the texture; it takes effect at the next rebuild through AddMaterial.
        selfMaskTex = value;
    }

    public void ChangeAlphaTex(Texture2D value,Texture2D oldValue)
    {
        // Awake passes a null oldValue so the first call always rebuilds.
        if (value != oldValue || oldValue==null)
        {
            RemoveMaterail();
            alphaTex = value;
            AddMaterial();
        }
    }

    public void UpdateParent()
    {
        var pa = obj.transform.parent;

        if (pa!=null)
        {
            // The search starts at the parent, so a TPixelMask on this object is never its own
            // mask; with no parent the current mask is kept.
            TPixelMask m=pa.GetComponentInParent<TPixelMask>();

            if (m != mask)
            {
                RemoveMaterail();
                mask = m;
                AddMaterial();
            }
        }
    }

    public void Awake(Texture2D value)
    {
        ChangeAlphaTex(value, null);

        //即创建时添加
        isNeedCheckOnEnable=true;
    }

    public void OnEnable()
    {
        // Only the first enable after creation, a parent change while inactive, or an edit-mode
        // disable looks up the mask.
        if (isNeedCheckOnEnable)
        {
            UpdateParent();
        }
        isNeedCheckOnEnable = false;
    }

    public void OnDisable()
    {
        if (!Application.isPlaying)
        {
            RemoveMaterail();
            mask = null;
            isNeedCheckOnEnable = true;
        }
    }

    public void OnTransformParentChanged()
    {
        if (obj.IsActive())
        {
            UpdateParent();
        }
        else
        {
            isNeedCheckOnEnable = true;
        }
    }

    public void OnDestroy()
    {
        RemoveMaterail();
    }
}
