// Input widgets: sliders moving their follow and mask, swipes, end of drag and touch moves.
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class InputWidgetTests : World
{
    /// <summary>
    /// Every widget is 20 high, and only the width varies.
    /// </summary>
    static T Ui<T>(Transform parent, float w) where T : Component
    {
        var go = new GameObject(typeof(T).Name, typeof(RectTransform));
        go.transform.SetParent(parent, false);
        ((RectTransform)go.transform).sizeDelta = new Vector2(w, 20);
        return go.AddComponent<T>();
    }

    /// <summary>
    /// Position and delta are set to the same vector, which is why OnEndDrag at (3, 4) is expected
    /// to pass (3, 4) on as the delta.
    /// </summary>
    static PointerEventData At(float x, float y) => new PointerEventData(null) { position = new Vector2(x, y), delta = new Vector2(x, y) };

    [Fact]
    public void InputWidgets_FollowAndMaskMoveWithValue()
    {
        var slider = Ui<TSlider>(null, 400);
        slider.follow = Ui<RectTransform>(slider.transform, 10);
        slider.mask = slider.follow;
        slider.minValue = 10;
        slider.maxValue = 20;
        // 15 lies halfway in the range 10 to 20, and half of the 400 width gives the expected 200.
        slider.value = 15;
        Frames(1);
        Assert.Equal(200, slider.follow.anchoredPosition.x);

        var sm = Ui<TSliderMask>(null, 400);
        sm.mask = Ui<RectTransform>(sm.transform, 300);
        sm.follow = Ui<RectTransform>(sm.mask, 300);
        float got = -1;
        sm.onValueChanged.AddListener(v => got = v);
        // The mask moves left by 225, which matches (1 − 0.25) × 300, and follow moves right by
        // the same amount; the listener is not called for a value set from code, so got stays -1.
        sm.value = 0.25f;
        Frames(1);
        Assert.Equal(new Vector2(-225, 0), sm.mask.anchoredPosition);
        Assert.Equal(new Vector2(225, 0), sm.follow.anchoredPosition);
        Assert.Equal(-1, got);
    }

    [Fact]
    public void InputWidgets_SwipeEndDragAndTouchReachCallbacks()
    {
        var swip = Ui<TSwipGraphic>(null, 100);
        Vector2 dir = Vector2.zero;
        swip.swipAction = d => dir = d;
        swip.OnBeginDrag(At(500, 0));
        // A drag of 109 to the left is expected to report (-1, 0).
        swip.OnEndDrag(At(391, 0));
        Assert.Equal(new Vector2(-1, 0), dir);

        var scroll = new GameObject("s").AddComponent<TScrollEvent>();
        Vector2 delta = Vector2.zero;
        scroll.onEndDrag = d => delta = d;
        scroll.OnEndDrag(At(3, 4));
        Assert.Equal(new Vector2(3, 4), delta);

        var touch = new GameObject("t").AddComponent<TouchDetect>();
        float moved = 0;
        touch.onTouchMove = v => moved += v;
        // A Moved touch followed by a Stationary one is expected to add up to -2.8 through
        // onTouchMove.
        Input.SetTouches(new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(0, 108) });
        Frames(1);
        Input.SetTouches(new Touch { phase = TouchPhase.Stationary, deltaPosition = new Vector2(0, 108) });
        Frames(1);
        Assert.Equal(-2.8f, moved, 4);
    }

    [Theory]
    [InlineData(10f, 191f, false)]
    [InlineData(0f, 193f, true)]
    public void Swipe_VerticalThresholdIsScreenHeightShare(float sensity, float drag, bool fires)
    {
        var swip = Ui<TSwipGraphic>(null, 100);
        swip.direction = RectTransform.Axis.Vertical;
        swip.sensity = sensity;
        Vector2 dir = Vector2.zero;
        swip.swipAction = d => dir = d;
        swip.OnBeginDrag(At(0, 0));
        swip.OnEndDrag(At(drag, drag));
        Assert.Equal(fires ? Vector2.up : Vector2.zero, dir);
    }
}
