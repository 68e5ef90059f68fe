/*
 * Maps each PuzzleImage child onto its part of the original image o_image. Fill gives every piece
 * the original sprite and writes a _UVOffset vector into that piece's material. The vector's xy is
 * the piece position as a fraction of the original's scaled size, and its zw is how many times
 * larger the original is than the piece.
 */
using UnityEngine;
using UnityEngine.UI;
using SLua;

[CustomLuaClass]
public class PuzzleComponent : MonoBehaviour
{
	Image[] images;

	//拼图组件大小
	Vector2 cell=new Vector2(192,137);
	//原图

	public TImage o_image;

	void Update()
	{
	}

	public void Fill()
	{
		images=GetComponentsInChildren<PuzzleImage>(true);

		RectTransform rctran = transform as RectTransform;

		RectTransform originTran = o_image.transform as RectTransform;

		float origin_width = originTran.rect.width * o_image.transform.localScale.x;
		float origin_height = originTran.rect.height * o_image.transform.localScale.y;

		Vector3 offset = transform.InverseTransformPoint(o_image.transform.position);

		// Aligns the origin of this rect with the original image: the difference of half sizes,
		// less the original's local offset.
		float move_x = origin_width / 2 - rctran.rect.width / 2 - offset.x;

		float move_y= origin_height / 2 - rctran.rect.height / 2 - offset.y;

		for (int i = 0; i < images.Length; i++)
		{
			PuzzleImage image = images[i] as PuzzleImage;
			image.puzzleTex = o_image.sprite;

			Material mat = image.material;
			Vector4 v;
			v = new Vector4();
			RectTransform tran = image.transform as RectTransform;

			// With an original 400 wide, move_x 0, a piece at x 100 and 200 wide: v.x is 0.25 and
			// v.z is 2.
			v.x = (tran.anchoredPosition.x / origin_width)
				+ (move_x/origin_width);

			v.y = (tran.anchoredPosition.y / origin_height)
				+ (move_y / origin_height);

			v.z = origin_width / tran.rect.width;
			v.w = origin_height / tran.rect.height;

			mat.SetVector("_UVOffset", v);
		}
	}

	public void Align()
	{
	}
}
