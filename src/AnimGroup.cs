/*
 * Applies one call or setting to every tween in anims so they act as a single group; a null array
 * makes each method do nothing.
 */
using UnityEngine;
[SLua.CustomLuaClass]
public class AnimGroup : MonoBehaviour
{
    public TTweenAnimation[] anims;

    /// <summary>
    /// Play and Revert differ only in the isClock value each tween gets before its Play call.
    /// </summary>
    public void Play()
    {
        if (anims != null)
        {
            for (int i = 0, len = anims.Length; i < len; i++)
            {
                anims[i].isClock = true;
                anims[i].Play();
            }
        }
    }
    public void Revert()
    {
        if (anims != null)
        {
            for (int i = 0, len = anims.Length; i < len; i++)
            {
                anims[i].isClock = false;
                anims[i].Play();
            }
        }
    }
    /// <summary>
    /// frame defaults to 1 and is passed unchanged to each tween's Stop.
    /// </summary>
    public void Stop(int frame = 1)
    {
        if (anims != null)
        {
            for (int i = 0, len = anims.Length; i < len; i++)
            {
                anims[i].Stop(frame);
            }
        }
    }

    public void SetDelay(float delay)
    {
        if (anims != null)
        {
            for (int i = 0, len = anims.Length; i < len; i++)
            {
                anims[i].delay = delay;
            }
        }
    }

    public void SetDuration(float duration)
    {
        if (anims != null)
        {
            for (int i = 0, len = anims.Length; i < len; i++)
            {
                anims[i].duration = duration;
            }
        }
    }

}
