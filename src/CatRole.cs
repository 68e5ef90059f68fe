/*
 * Exposes to Lua the first SkeletonGraphic under this object, including inactive children, found
 * lazily and cached. It can pause by zeroing the animation time scale, tint the graphic, and
 * switch a gray effect.
 */
using UnityEngine;
using Spine;
using Spine.Unity;
using SLua;

[CustomLuaClass]
public class CatRole : MonoBehaviour
{
	SkeletonGraphic _cat;
	SkeletonGraphic cat
	{
		get
		{
			if (_cat == null)
			{
				_cat = gameObject.GetComponentInChildren<SkeletonGraphic>(true);
			}
			return _cat;
		}
	}

    public void SetPause(bool v)
    {
        cat.AnimationState.TimeScale = v ? 0 : 1;
    }

    public void SetColor(Color c)
    {
        cat.color = c;
    }

    public void SetGray(bool v)
    {
        cat.ChangeGray(v ? CatSlotEffects.EffectType.TOTAL_GRAY : CatSlotEffects.EffectType.NORMAL);
    }
}
