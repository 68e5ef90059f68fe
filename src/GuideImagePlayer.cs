/*
 * Shows the playList objects one after another, each delayTime seconds after the previous, and
 * leaves earlier ones active. OnEnable hides all entries and, when AutoPlay is set, starts from
 * the first. PlayNext advances at once and stops the previous waiting coroutine.
 */
using UnityEngine;
using System.Collections;
using SLua;
[CustomLuaClass]
public class GuideImagePlayer : MonoBehaviour
{
    public GameObject[] playList;
    public float delayTime;
    public bool AutoPlay;

    int curIndex = -1;
    public System.Action PlayFinish;
    Coroutine oldCoroutine;
    IEnumerator realPlay()
    {
        if (playList.Length == 0 || curIndex >= playList.Length)
        {
            yield break;
        }
        playList[curIndex].SetActive(true);
        yield return new WaitForSeconds(delayTime);
        PlayNext();
    }

    public void PlayNext()
    {
        curIndex++;
        if (playList.Length == 0 || curIndex >= playList.Length)
        {
            return;
        }
        var old = oldCoroutine;
        oldCoroutine = StartCoroutine(realPlay());
        // PlayFinish fires when the last item starts showing, before its delay passes.
        if(curIndex == playList.Length -1 && null != PlayFinish)
        {
            PlayFinish();
        }

        // Stopped after the new coroutine starts, so a manual PlayNext cancels the pending
        // automatic advance.
        if(null != old)
            StopCoroutine(old);
    }

    public void Play()
    {
        curIndex = -1;
        PlayNext();
    }

    void OnEnable()
    {
        for (int i = 0; i < playList.Length; i++)
        {
            playList[i].SetActive(false);
        }
        if (AutoPlay)
        {
            Play();
        }
    }
}
