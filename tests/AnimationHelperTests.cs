// AnimationTool helpers and Wait; ShakeAnimation.
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AnimationHelperTests : World
{
    /// <summary>
    /// Builds a UI Image on its own RectTransform object. Passing false leaves it inactive, so the
    /// show helpers have something to switch on.
    /// </summary>
    static Image Img(bool active = true)
    {
        var image = new GameObject("img", typeof(RectTransform)).AddComponent<Image>();
        image.gameObject.SetActive(active);
        return image;
    }

    [Fact]
    public void AnimationHelpers_ShowHideAndDestroyEndInTheRightState()
    {
        Image showA = Img(false), hideA = Img(), killA = Img();
        GameObject showS = Img(false).gameObject, hideS = Img().gameObject, killS = Img().gameObject;
        AnimationTool.ShowObjectWithAlpha(showA.gameObject, 1);
        AnimationTool.HideObjectWithAlpha(hideA.gameObject, 1);
        AnimationTool.DestroyObjectWithAlpha(killA.gameObject, 1);
        // Every helper gets a one-second duration. The scale variants also take a start and an end
        // scale, so showS grows from 0 to 2, while hideS and killS shrink from 1 to 0.
        AnimationTool.ShowObjectWithScale(showS, 1, 0, 2);
        AnimationTool.HideObjectWithScale(hideS, 1, 1, 0);
        AnimationTool.DestroyObjectWithScale(killS, 1, 1, 0);

        // The first fifteen frames fall inside the tweens, so showA's alpha sits between its ends
        // and the objects being destroyed still exist. The thirty frames after that carry every
        // tween past its end.
        Frames(15);
        Assert.True(showA.gameObject.activeSelf && showA.color.a > 0 && showA.color.a < 1);
        Assert.True(hideA.gameObject.activeSelf && hideA.color.a < 1);
        Assert.True(killA != null && killS != null);
        Frames(30);
        Assert.Equal(1f, showA.color.a);
        Assert.False(hideA.gameObject.activeSelf);
        // Once the hide helpers have switched the object off, its alpha reads 1 again and its
        // scale reads one again.
        Assert.Equal(1f, hideA.color.a);
        // Unity's overloaded == reports a destroyed object as null, which is why these checks use
        // == rather than Assert.Null.
        Assert.True(killA == null && killS == null);
        Assert.True(showS.activeSelf);
        // Only x and y reach the end scale of 2; z stays at 1.
        Assert.Equal(new Vector3(2, 2, 1), showS.transform.localScale);
        Assert.False(hideS.activeSelf);
        Assert.Equal(Vector3.one, hideS.transform.localScale);
    }

    [Fact]
    public void AnimationTool_AlphaRestartsAndScaleStartsFromTheCurrentSize()
    {
        var image = Img();
        image.transform.localScale = Vector3.one * 0.5f;
        // Scale starts from the current size of 0.5 rather than from a given start, so right after
        // the call nothing has moved.
        AnimationTool.Scale(image.gameObject, 1, 2);
        Assert.Equal(0.5f, image.transform.localScale.x);
        AnimationTool.Alpha(image.gameObject, 1, 1, 0);
        Frames(10);
        Assert.True(image.color.a < 1);
        // A second Alpha call on the same object replaces the running fade and snaps alpha
        // straight to its own start of 0.
        AnimationTool.Alpha(image.gameObject, 1, 0, 1);
        Assert.Equal(0f, image.color.a);
        // Forty frames end both the restarted one-second fade and the scale tween begun earlier.
        Frames(40);
        Assert.Equal(1f, image.color.a);
        Assert.Equal(new Vector3(2, 2, 1), image.transform.localScale);
    }

    /// <summary>
    /// Counts how many steps of dt it takes for AnimationTool.Wait(seconds) to finish, or returns
    /// -1 if forty steps are not enough. The coroutine runs on the AnimationTool component that
    /// SingtonMng.GetMono returns.
    /// </summary>
    static int FramesToWait(float seconds, float dt)
    {
        bool done = false;
        SingtonMng.GetMono<AnimationTool>().StartCoroutine(Waiter(seconds, () => done = true));
        for (int i = 1; i <= 40; i++)
        {
            EngineHost.Step(dt);
            if (done)
            {
                return i;
            }
        }
        return -1;
    }

    static IEnumerator Waiter(float seconds, System.Action done)
    {
        yield return AnimationTool.Wait(seconds);
        done();
    }

    [Fact]
    public void AnimationTool_WaitFollowsPauseTimeScaleAndFixedStep()
    {
        // One second at 0.25 per step takes four steps. Halving timeScale doubles that to eight,
        // and pausing keeps the wait from ending within the forty-step limit.
        Assert.Equal(4, FramesToWait(1, 0.25f));
        AnimationTool.timeScale = 0.5f;
        Assert.Equal(8, FramesToWait(1, 0.25f));
        AnimationTool.isPaused = true;
        Assert.Equal(-1, FramesToWait(1, 0.25f));
        AnimationTool.isPaused = false;
        AnimationTool.timeScale = 1;
        AnimationTool.isRealTime = false;
        // With isRealTime off, a 0.095 second wait takes six steps whether dt is 0.25 or 0.01.
        // With isFixedUnRealTime on, 0.01 steps need ten, because 10 × 0.01 = 0.1 reaches 0.095,
        // while 0.25 steps still take six.
        Assert.Equal(6, FramesToWait(0.095f, 0.25f));
        Assert.Equal(6, FramesToWait(0.095f, 0.01f));
        AnimationTool.isFixedUnRealTime = true;
        Assert.Equal(10, FramesToWait(0.095f, 0.01f));
        Assert.Equal(6, FramesToWait(0.095f, 0.25f));
    }

    [Fact]
    public void Shake_JumpsAroundTheStartEveryShakeRateAndGoesBackOnStop()
    {
        var start = new Vector3(1, 2, 3);
        var go = new GameObject("shake");
        go.transform.localPosition = start;
        var shake = go.AddComponent<ShakeAnimation>();
        shake.shakeRange = 2;
        shake.shakeRate = 0.5f;
        shake.Play();
        // With shakeRate 0.5 and steps of 0.25, each jump spans two steps. The first step leaves
        // the position alone, and the second moves it to a point exactly 2 from the start, with z
        // unchanged.
        for (int jump = 0; jump < 3; jump++)
        {
            Vector3 before = go.transform.localPosition;
            Frames(1, 0.25f);
            Assert.Equal(before, go.transform.localPosition);
            Frames(1, 0.25f);
            Vector3 offset = go.transform.localPosition - start;
            Assert.Equal(2f, offset.magnitude, 4);
            Assert.Equal(0f, offset.z);
        }
        shake.Stop();
        // After Stop, the object returns to its start position.
        Frames(4, 0.25f);
        Assert.Equal(start, go.transform.localPosition);

        // With lookX set, x stays at the start and only y shakes.
        shake.lookX = true;
        shake.Play();
        Frames(2, 0.25f);
        Assert.Equal(start.x, go.transform.localPosition.x);
        Assert.NotEqual(start.y, go.transform.localPosition.y);
    }
}
