/*
 * Replaces Set so a value slides mask left and moves follow the opposite way.
 */
using UnityEngine;
using UnityEngine.UI;

[SLua.CustomLuaClass]
public class TSliderMask : TSlider {
	protected override void OnDestroy() {
		base.OnDestroy();	
		onValueChanged.RemoveAllListeners();
	}

	void LateUpdate() {
	}

	protected override void Set(float input, bool sendCallback) {
		if (mask != null) {
			float width = mask.rect.width;
			// With width 200, maxValue 10 and input 5, the mask moves to x = -100.
			mask.anchoredPosition = Vector2.left * width * (1- input / maxValue);
			if (follow != null) {
				follow.anchoredPosition = - mask.anchoredPosition;
			}
		}
	}
}
