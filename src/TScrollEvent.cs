/*
 * Passes the pointer's last-frame movement at the end of a drag to onEndDrag, and drops the
 * callback on destroy.
 */
using UnityEngine;
using System;
using UnityEngine.EventSystems;
using SLua;

[CustomLuaClass]
public class TScrollEvent : MonoBehaviour, IEndDragHandler {
	public Action<Vector2> onEndDrag;
	public void OnEndDrag (PointerEventData data) {
		if (onEndDrag != null) {
			onEndDrag(data.delta);
		}
	}

    public void OnDestroy () 
    {
        onEndDrag = null;
    }

	void OnDestory () {
		onEndDrag = null;
	}
}
