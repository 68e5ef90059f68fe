/*
 * Raises swipAction with a unit direction when a drag travels far enough along the chosen axis.
 * The distance threshold is the screen size along that axis divided by sensity.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[SLua.CustomLuaClass]
public class TSwipGraphic : TEmptyGraphic,
	IBeginDragHandler, IEventSystemHandler, IDragHandler, IEndDragHandler {
	[Tooltip("Direction want to listen")]
	public RectTransform.Axis direction;

	[Range(2,20f)]
	public float sensity = 10f;

	public System.Action<Vector2> swipAction;
	Vector2 lastPos;

	public void OnBeginDrag(PointerEventData eventData) {
		lastPos = eventData.position;
	}

	public void OnDrag(PointerEventData eventData) {
	}

	public void OnEndDrag(PointerEventData eventData) {
		float screenSize = Screen.width;
		if (direction == RectTransform.Axis.Vertical) {
			screenSize = Screen.height;
		}

		// Resets a sensity of zero or less to 10, which keeps the division below from dividing by
		// zero.
		if (sensity <= 0) {
			sensity = 10;
		}
		// With a 1080-wide screen and sensity 10, the threshold is 108 pixels; a horizontal drag
		// of +150 raises (1,0).
		float dis = screenSize / sensity;
		Vector2 dir = eventData.position;
		float delta = dir.x - lastPos.x;
		if (direction == RectTransform.Axis.Vertical) {
			delta = dir.y - lastPos.y;
		}
		if (Mathf.Abs(delta) > dis) {
			if (swipAction != null) {
				float sig = Mathf.Sign(delta);
				dir.x = sig;
				dir.y = 0;
				if (direction == RectTransform.Axis.Vertical) {
					dir.x = 0;
					dir.y = sig;
				}
				swipAction(dir);
			}
		}
	}
}
