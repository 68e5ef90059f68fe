using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 依次设置大小位置
/// </summary>
public class TListCircleDataItem : TListDataItem
{
	public TListCircleDataItem(int id, int score, float size,TList parent)
		: base(id, score, size, parent)
	{
	}

	/// <summary>
	/// Keeps y from the list layout, then pushes x along a circle so items form an arc.
	/// </summary>
	protected override void UpdateAnchoredPosition()
	{
		Vector2 pos = rt.anchoredPosition;
		pos.y = -shouldPos;
		//分配位置

		//下弧边
		float cutWidth = pos.y - size / 2;
		var rect = ((RectTransform)parent.transform).rect;

		//距离圆心的距离
		float distance= Mathf.Abs(rect.height / 2 + cutWidth);

		//设置比例,TCircleList
		float ratio = (parent as TCircleList).length;

		//x 对应三角形直角边
		//分配x,直行区域

		float R = Mathf.Max(rect.height / 2, rect.width * ratio);

		// The value under the root is clamped at 0, so a row farther than R sits at the arc's end
		// (x = R). For example, R 300 and distance 180 give targetX 240 and x 60.
		float targetX = Mathf.Sqrt(Mathf.Max(0, R * R - distance * distance));

		pos.x = -targetX + R;

		rt.anchoredPosition = pos;

		UpdateSize();
	}
}
