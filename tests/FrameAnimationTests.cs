// Frame animations: frames at fps, loop and repeat, reverse, last frame, callbacks, the shown sprite or text.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FrameAnimationTests : World
{
    /// <summary>
    /// One eighth of a second matches the fps of 8 that Make sets, so each EngineHost.Step in Run
    /// should move the animation on by exactly one frame.
    /// </summary>
    const float Step = 0.125f;

    static List<Sprite> Sprites(int count)
    {
        var list = new List<Sprite>();
        for (int i = 0; i < count; i++)
        {
            // Sprite i is 10*(i+1) wide by 20 high and named "s"+i, so the name gives the frame
            // index and the size differs per frame; for three sprites the last one is 30x20.
            var tex = new Texture2D(10 * (i + 1), 20) { name = "s" + i };
            list.Add(Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.25f)));
        }
        return list;
    }

    static T Make<T>() where T : FrameAnimation
    {
        var anim = new GameObject("anim").AddComponent<T>();
        anim.fps = 8;
        return anim;
    }

    // steps a frame at a time, recording what each shows
    static string Run(int frames, System.Func<string> shown)
    {
        // Each value is read after its step, so the first entry is what shows after one step; the
        // comma join lets a whole sequence be checked with one Assert.Equal.
        var seen = new List<string>();
        for (int i = 0; i < frames; i++)
        {
            EngineHost.Step(Step);
            seen.Add(shown());
        }
        return string.Join(",", seen);
    }

    [Fact]
    public void FrameAnimations_ImageShowsEachFrameAtFpsAndStopsOnTheLast()
    {
        var anim = Make<ImageAnimation>();
        anim.image = anim.GetComponent<Image>();
        anim.sprites = Sprites(3);
        int finished = 0;
        anim.finishedCallBack = a => finished++;
        anim.Play();

        // The last frame, s2, shows from the third step on; the two extra steps confirm it holds
        // on s2 rather than wrapping, and finishedCallBack must have fired once.
        Assert.Equal("s0,s1,s2,s2,s2", Run(5, () => anim.image.sprite.name));
        Assert.Equal(1, finished);
        Assert.False(anim.isPlaying);
        // 30x20 and the (0.5, 0.25) pivot come from the last sprite, so the image is expected to
        // take the shown sprite's size and pivot.
        Assert.Equal(new Vector2(30, 20), anim.image.rectTransform.sizeDelta);
        Assert.Equal(new Vector2(0.5f, 0.25f), anim.image.rectTransform.pivot);
    }

    [Fact]
    public void FrameAnimations_TextRepeatsOnceWithAnIntervalPerFrameThenLoops()
    {
        var anim = Make<TextAnimation>();
        anim.text = anim.GetComponent<TText>();
        anim.texts = new List<string> { "a", "b", "c" };
        int intervals = 0, finished = 0;
        anim.intervalCallBack = a => intervals++;
        anim.finishedCallBack = a => finished++;
        // With SetRepeat(1), a,b,c plays once more before holding on c, and intervalCallBack
        // counts 6, one for each frame shown across both passes.
        anim.SetRepeat(1);
        anim.Play();

        Assert.Equal("a,b,c,a,b,c,c,c", Run(8, () => anim.text.text));
        Assert.Equal(6, intervals);
        Assert.Equal(1, finished);

        anim.isLoop = true;
        // Play(1) starts at index 1 ("b"), and with isLoop set it wraps from c back to a; it is
        // still playing after seven steps and finished stays at 1.
        anim.Play(1);
        Assert.Equal("b,c,a,b,c,a,b", Run(7, () => anim.text.text));
        Assert.True(anim.isPlaying);
        Assert.Equal(1, finished);
    }

    [Fact]
    public void FrameAnimations_ReverseCountsDownWrapsAndStopsOnFrameZero()
    {
        var anim = Make<SpriteAnimation>();
        anim.image = anim.GetComponent<SpriteRenderer>();
        anim.sprites = Sprites(4);
        // With isClock false the frames count down: s2,s1,s0, then wrap to s3 for the one repeat,
        // then down to s0, which holds while the callback fires once.
        anim.isClock = false;
        int finished = 0;
        anim.finishedCallBack = a => finished++;
        anim.SetRepeat(1);
        anim.Play(1);

        Assert.Equal("s2,s1,s0,s3,s2,s1,s0,s0", Run(8, () => anim.image.sprite.name));
        Assert.Equal(1, finished);
        Assert.False(anim.isPlaying);
    }

    [Fact]
    public void FrameAnimations_EmptyListWaitsForReloadAndStopOrShowFrameHoldAFrame()
    {
        var anim = Make<TextAnimation>();
        anim.text = anim.GetComponent<TText>();
        // With no texts, Play does not start.
        anim.Play();
        Assert.False(anim.isPlaying);

        anim.texts.AddRange(new[] { "a", "b", "c" });
        // Adding texts straight into the list is not enough: Play stays idle until ReloadFrame is
        // called.
        anim.Play();
        Assert.False(anim.isPlaying);
        anim.ReloadFrame();
        anim.Play();
        Run(2, () => "");
        Assert.Equal("b", anim.text.text);

        // Stop leaves frame zero ("a") showing, and it stays there over later steps.
        anim.Stop();
        Assert.Equal("a,a", Run(2, () => anim.text.text));
        // ShowFrame(2) shows "c" and holds it without playing on.
        anim.ShowFrame(2);
        Assert.Equal("c,c", Run(2, () => anim.text.text));
    }
}
