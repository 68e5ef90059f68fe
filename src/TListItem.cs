/*
 * Item views for TList: Init binds each clone to its list, and the list stamps it with the row id
 * it shows; its start animations are played or stopped as a group. The clickable subclass forwards
 * pointer clicks and ClickHandler calls to the list's onClickFunc. The selectable subclass instead
 * asks the list to select its row unless the list is locked, so selection goes through ChildSelect
 * and onClickFunc is not called.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using SLua;


[CustomLuaClass]
public class TListItem : ReferGameObjects {
    [HideInInspector]
    public int id;
    public float totalDuration = -1;

    protected TList parent;
    public float delayWithIndex = 0;
    public TTweenAnimation[] startAnimations = new TTweenAnimation[0];
    public void Init (TList parent) {
        this.parent = parent;
    }

    public void ResetAnim () {
        for (int i = 0; i < startAnimations.Length; i++) {
            startAnimations[i].Stop(1);
        }
    }
    public void PlayStartAnim () {
        for (int i = 0; i < startAnimations.Length; i++) {
            startAnimations[i].Play();
        }
    }
}

[CustomLuaClass]
public class TListItemClickable : TListItem, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler {
    public virtual void OnPointerClick (PointerEventData eventData) {
        if (parent != null && parent.onClickFunc != null) {
            parent.onClickFunc(this, id);
        }
    }
    public void ClickHandler () {
        if (parent != null && parent.onClickFunc != null) {
            parent.onClickFunc(this, id);
        }
    }
    public void OnPointerDown (PointerEventData eventData) {
    }
    public void OnPointerUp (PointerEventData eventData) {
    }
}

[CustomLuaClass]
public class TListItemSelectable : TListItemClickable {
    [HideInInspector]
    public bool isSelected;
    public override void OnPointerClick (PointerEventData eventData) {
        if (!parent.isLock) {
            parent.ChildSelect(id);
        }
    }
}
