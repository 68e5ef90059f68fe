/*
 * Destroys each non-null object in the monos array of a ReferGameObjects, then marks it destroyed
 * and drops the array.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class TGUIUtils
{
	public static void Destroy_ReferGameObject(ReferGameObjects referObjs)
    {
		if (referObjs.isDestroyed)
		{
			return;
		}

		if (referObjs.monos == null)
        {
			return;
        }

        for (int i = 0; i < referObjs.monos.Length; ++i)
        {
            if (referObjs.monos[i] == null)
            {
                continue;
            }

            Destroy_Object(referObjs.monos[i]);
        }

		// Set after the loop, so any later call returns at the first check without touching
		// objects again.
		referObjs.isDestroyed = true;
		referObjs.monos = null;
	}

	public static void Destroy_Object(UnityEngine.Object obj)
	{
		UnityEngine.Object.Destroy(obj);
	}
}
