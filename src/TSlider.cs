/*
 * Slider that, each frame, moves follow horizontally to the spot that matches its value, and
 * removes all value listeners when destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

[SLua.CustomLuaClass]
public class TSlider : Slider {
	public RectTransform follow;
	public RectTransform mask;

	protected override void OnDestroy() {
		base.OnDestroy();	
		onValueChanged.RemoveAllListeners();
	}

	void Awake() {
		
	}

	void LateUpdate() {
		if (follow != null) {
			float width = 0f;
			if (mask != null){
				RectTransform rect = transform as RectTransform;
				width = rect.rect.width;
			}
			// With min 0, max 10, value 5 and a 200-wide rect, percent is 0.5 and x is 100;
			// without a mask, width stays 0, so x is always 0.
			float percent = (value - minValue) / (maxValue - minValue);
			float x = Mathf.Lerp(0f,width,percent);
			Vector3 pos = follow.anchoredPosition;
			pos.x = x;
			follow.anchoredPosition = pos;
		}
	}
}
