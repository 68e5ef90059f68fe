using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;

/// <summary>
/// Whole-skeleton effects for the cat's SkeletonGraphic.
/// </summary>
public static class CatSlotEffects
{
	public enum EffectType
	{
		NORMAL,
		TOTAL_GRAY
	}

	// Materials copied here, one per graphic.
	static HashSet<Material> copies = new HashSet<Material>();

	/// <summary>
	/// Turns the grey keyword of the graphic's material on or off. The shared material is copied
	/// once, so greying one cat leaves the others as they are.
	/// </summary>
	public static void ChangeGray(this SkeletonGraphic graphic, EffectType type)
	{
		Material mat = graphic.material;
		if (mat == null)
		{
			return;
		}
		if (!copies.Contains(mat))
		{
			mat = new Material(mat);
			copies.Add(mat);
			graphic.material = mat;
		}
		if (type == EffectType.TOTAL_GRAY)
		{
			mat.EnableKeyword("_GRAY");
		}
		else
		{
			mat.DisableKeyword("_GRAY");
		}
	}
}
